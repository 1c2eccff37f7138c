/// <summary>
/// An empty class: it declares no fields, methods or constructors.
/// </summary>
public class Levels
{
}
