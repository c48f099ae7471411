/*
 * Checks whether a Player can meet a price, and pays it from that player.
 */
using Assets.Code.Core.Models;

namespace Assets.Code.Core.References
{
    public interface IPrice
    {
        bool Check(Player player);

        void Pay(Player player);
    }
}
