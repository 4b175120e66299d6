/// <summary>
/// Unit types of a BaseUnitProxy.
/// </summary>
public enum EM_UNIT_TYPE
{
    MAIN = 0,
}
