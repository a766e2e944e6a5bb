/// <summary>
/// Something a button or switch turns on and off.
/// </summary>
public interface ITriggerable
{
    bool IsActive { get; set; }
}
