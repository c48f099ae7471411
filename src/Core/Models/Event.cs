/*
 * Empty base class that the model event classes derive from.
 */
namespace Assets.Code.Core.Models
{
    public class Event
    {

    }
}
