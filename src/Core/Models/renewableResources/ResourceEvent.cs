/*
 * Raises Changed with the old and new resource amounts, and does nothing when no one subscribes.
 */
using System;

namespace Assets.Code.Core.Models.renewableResources
{
    public class ResourceEvent : Event
    {
        public event Action<int, int> Changed;

        public void CallChanged(int oldAmount, int newAmount)
        {
            if (Changed != null)
            {
                Changed(oldAmount, newAmount);
            }
        }
    }
}
