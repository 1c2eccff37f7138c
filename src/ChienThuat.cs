/// <summary>
/// Declares a one-value enum and two classes with no members.
/// </summary>
public enum ChienThuatLable
{
    NONE
}

public class ChienThuatInfo
{
}

public class ChienThuatGoal
{
}
