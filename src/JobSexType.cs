/// <summary>
/// Sex restriction: Both is 0, Male 1, Female 2.
/// </summary>
public enum JobSexType
{
    Both = 0,
    Male,
    Female
}
