/// <summary>A data grid item's view: shows data at an index and its selection.</summary>
public interface IDataRenderer
{
    object data { get; set; }
    int index { get; set; }
    void SetSelected(bool selected);
}
