/// <summary>
/// Something that shows a text it is given.
/// </summary>
public interface IDisplayTextSetter
{
    void SetDisplay(string text);
}
