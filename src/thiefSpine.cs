/// <summary>
/// A thief on the right side (Thief4 to Thief6). Its slot comes from its name, so it differs from
/// thiefSpine1 only in side.
/// </summary>
public class thiefSpine : thiefSpine1
{
}
