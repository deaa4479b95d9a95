/// <summary>
/// Marks the object that opens a view; UIViewRecognizer only looks it up.
/// </summary>
public class OpenUIView : ButtonWidget
{
}
