namespace DataLoader
{
    public sealed class UserAttributeValue
    {
    }
}
