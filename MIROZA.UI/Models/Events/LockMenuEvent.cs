/*
 * A plain message type carrying a single LockMenu flag.
 */
namespace MIROZA.UI.Models.Events
{
    public class LockMenuEvent
    {
        public bool LockMenu { get; set; }
    }
}
