/// <summary>
/// RollObject subclass that adds no members of its own.
/// </summary>
public class Number_22_1:RollObject {

}
