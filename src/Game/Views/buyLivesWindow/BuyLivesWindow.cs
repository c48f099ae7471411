/*
 * Offers lives through a rewarded ad or an in-app purchase. An ad completion adds one life, a
 * completed "full_lives" purchase adds the lives resource's maximum, and both then close the
 * window. Closing only triggers the Hide animation; HideComplete disposes the window and then
 * starts the given level if the game allows it, or else switches to the map scene when asked. A
 * failed purchase only logs and leaves the window open.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.References.RenewableResources;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using CatVsDog.Purchases;
using UnityEngine;
using UnityEngine.Purchasing;
using Debug = UnityEngine.Debug;

namespace Assets.Code.Game.Views.buyLivesWindow
{
    public class BuyLivesWindow : GuiView<BuyLivesWindowController>
    {
        private readonly Level _level;
        private bool _switchToMap;

        public BuyLivesWindow(Transform parent, Level level, bool switchToMap) : base("BuyLivesWindow/BuyLivesWindow", parent)
        {
            _level = level;
            _switchToMap = switchToMap;
        }

        public override void Create()
        {
            base.Create();
            Controller.Animator.SetTrigger("Show");
            Controller.OnCloseAction += Close;
            Controller.OnHideComplete += HideComplete;
            Controller.OnBuyAction += Buy;
            Controller.OnShowAdAction += ShowAd;
        }

        private void ShowAd()
        {
            // The AdsManager is fetched from the controller's own GameObject on each ad request
            // and stored on the controller, where Dispose later reads it.
            Controller.AdsManager = Controller.GetComponent<AdsManager>();
            Controller.AdsManager.AdCompleted += OnAdCompleted;
            Controller.AdsManager.ShowAd();
        }

        private void OnAdCompleted()
        {
            // Unsubscribed before granting, so each ShowAd subscription yields at most one life.
            Controller.AdsManager.AdCompleted -= OnAdCompleted;
			Singleton<World>.Instance.Player.RenewableResources["lives"].Increment(1);
            Close();
        }

        private void Buy()
        {
            if (!PurchaseManager.Instance.IsInitialized)
            {
                Debug.LogError("!PurchaseManager.Instance.IsInitialized");
                return;
            }
            // Handlers are added per purchase and removed by whichever of complete or fail runs,
            // so a retry after a failure does not stack them.
            PurchaseManager.Instance.PurchaseComplete += OnPurchaseComplete;
            PurchaseManager.Instance.PurchaseFail += OnPurchaseFail;
            PurchaseManager.Instance.Buy("full_lives");
        }

        private void OnPurchaseFail(Product product, PurchaseFailureReason purchaseFailureReason)
        {
            PurchaseManager.Instance.PurchaseComplete -= OnPurchaseComplete;
            PurchaseManager.Instance.PurchaseFail -= OnPurchaseFail;
            Debug.LogError("OnPurchaseFail: "+purchaseFailureReason);
        }

        private void OnPurchaseComplete(PurchaseEventArgs purchaseEventArgs)
        {
            PurchaseManager.Instance.PurchaseComplete -= OnPurchaseComplete;
            PurchaseManager.Instance.PurchaseFail -= OnPurchaseFail;
            var manager = Singleton<World>.Instance.ReferencesStorage.Get<RenewableResourceReference>();
            // The amount comes from the lives reference data, not from the player's current
            // resource.
            var maximum = manager["lives"].Maximum;
            Singleton<World>.Instance.Player.RenewableResources["lives"].Increment(maximum);
            Close();
        }

        private void Close()
        {
            Controller.Animator.SetTrigger("Hide");
        }

        public void HideComplete()
        {
            // Disposes first; the code below uses only _level, _switchToMap and the World
            // singleton, not the destroyed window.
            Dispose();

            // A null level, or one that CanStart refuses, falls through to the map switch, and
            // nothing happens when _switchToMap is false.
            if (_level != null && Singleton<World>.Instance.Player.CurrentGame.CanStart(Singleton<World>.Instance.Player, _level))
            {
                Singleton<World>.Instance.Player.CurrentGame.Start(Singleton<World>.Instance.Player, _level);
                // Reports a progression start for the level just started, by CurrentLevel's Id.
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start,
                    Singleton<World>.Instance.Player.CurrentGame.CurrentLevel.Id);
            }
            else if (_switchToMap)
            {
                SceneController.SwitchScene(SceneController.Scenes.Map, true);
            }
        }

        public override void Dispose()
        {
            Controller.OnCloseAction -= Close;
            Controller.OnHideComplete -= HideComplete;
            Controller.OnBuyAction -= Buy;
            Controller.OnShowAdAction-= ShowAd;
            Controller.AdsManager.AdCompleted -= OnAdCompleted;
            base.Dispose();
        }
    }
}
