/*
 * Tracks an amount of a resource that regrows by one unit per refresh period, up to the
 * reference's maximum, counted in Unix seconds against a stored refresh time. Each read of Amount
 * first applies the elapsed periods. Each change of the amount raises ResourceEvent.Changed with
 * the old and new values.
 */
using System.Collections.Generic;
using Assets.Code.Core.References.RenewableResources;
using Assets.Code.Core.RawData;
using Assets.Code.Core.Utils;
using UnityEngine;

namespace Assets.Code.Core.Models.renewableResources
{
    public class RenewableResource : Model
    {
        private int _refreshTime;
        private int _amount;

        public RenewableResource(RenewableResourceReference reference, RawData.INode serverNode) : base()
        {
            ResourceEvent = new ResourceEvent();

            Reference = reference;
            // Missing server data means a full amount and a clock starting now.
            _amount = serverNode.GetInt("amount", reference.Maximum);
            _refreshTime = serverNode.GetInt("refresh_time", TimeUtils.GetUnixTime());

            // Applies the time passed since the saved refresh time, so a loaded resource is
            // current at once.
            Refresh();
        }

        public int Amount
        {
            get
            {
                Refresh();
                return _amount;
            }
        }

        public RenewableResourceReference Reference { get; private set; }

        public ResourceEvent ResourceEvent { get; private set; }

        private void Refresh()
        {
            int now = TimeUtils.GetUnixTime();
            int oldAmount = _amount;
            // Example: amount 2, refresh time 1000, now 1250 and period 100 give 2 + 250 / 100 =
            // 4, and the clock moves to 1200.
            int newAmount = _amount + (now - _refreshTime) / Reference.RefreshPeriod;
            if (_amount != newAmount)
            {
                // Clock moves on by the whole periods gained, keeping the part of a period left over.
                _refreshTime = now - (now - _refreshTime) % Reference.RefreshPeriod;
                // At the maximum the clock still advances but the clamped amount is unchanged, so
                // no event is raised and time spent at the maximum is not banked.
                _amount = newAmount > Reference.Maximum ? Reference.Maximum : newAmount;
                if(oldAmount != _amount)
                {
                    ResourceEvent.CallChanged(oldAmount, _amount);
                }
            }
        }

        /// <summary>
        /// Adds directly, without refreshing or clamping; negative values spend the resource.
        /// </summary>
        public void Increment(int amount)
        {
            int oldAmount = _amount;
            _amount += amount;
            ResourceEvent.CallChanged(oldAmount, _amount);
        }

        public override string Id
        {
            get { return Reference.Id; }
        }

        public override Dictionary<string, object> GetNode()
        {
            Dictionary<string, object> node = base.GetNode();
            // Read through Amount so the saved value includes regrowth up to now, paired with the
            // refresh time it was counted from.
            node["amount"] = Amount;
            node["refresh_time"] = _refreshTime;
            return node;
        }
    }
}
