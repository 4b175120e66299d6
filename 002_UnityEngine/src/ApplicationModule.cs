/// <summary>The application's module.</summary>
public class ApplicationModule : BaseModule
{
}
