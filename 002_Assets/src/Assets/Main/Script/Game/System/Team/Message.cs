/// <summary>The team panel's notices (a member's operation, a friend's name); nothing in the repository listens
/// on them yet, so they are numbered past the known ids.</summary>
public enum Message
{
    Team_OperMessage = 18201,
    Friend_NameMessage = 18202,
}
