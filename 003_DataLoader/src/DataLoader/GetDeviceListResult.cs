/*
 * Holds integer device Items and the UserRights, and ToString shows the item count, or NULL if
 * Items is unset.
 */
using System.Net.Sockets;

namespace DataLoader
{
    public sealed class GetDeviceListResult
    {
        public int[] Items;
        public UserRights UserRights;
        public override string ToString()
        {
            return "Items: " + (Items != null ? Items.Length.ToString() : "NULL") + ", UserRights: " + UserRights;
        }
    }
}
