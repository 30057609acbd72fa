/// <summary>
/// The assist-skill pages' variant of UICenterOnClickScale.
/// </summary>
public class UICenterOnClickScale1 : UICenterOnClickScale
{
}
