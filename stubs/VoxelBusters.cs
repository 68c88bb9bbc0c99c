// Stand-in for the native-plugins package (VoxelBusters.NativePlugins): the phone's game services, alert
// dialog, share sheet and store can't be had here. Game services sign in a local player (or fail with the
// setting GAME_SERVICES_OFFLINE=1) and keep the best score reported to each leaderboard and the achievement
// progress; the alert and the share sheet print what they would show; the store answers every purchase unpaid
// and restores nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        public static UI.NativeUI UI { get; } = new UI.NativeUI();
        public static Sharing Sharing { get; } = new Sharing();
        public static GameServices GameServices { get; } = new GameServices();
        public static Billing Billing { get; set; } = new Billing();

        // The app quit: the player signs in again and the store's listeners are gone.
        internal static void Forget()
        {
            GameServices.LocalUser.IsAuthenticated = false;
            Billing.Forget();
        }
    }

    public enum eShareResult { CLOSED }
    public enum eLeaderboardTimeScope { ALL_TIME }

    public class ShareSheet
    {
        public string Text { get; set; }
        internal Texture2D Image;
        public void AttachImage(Texture2D texture) => Image = texture;
    }

    public class Sharing
    {
        public void ShowView(ShareSheet sheet, Action<eShareResult> onCompletion)
        {
            Console.WriteLine("[share] " + sheet.Text + (sheet.Image == null ? "" : $" [image {sheet.Image.width}x{sheet.Image.height}]"));
            onCompletion(eShareResult.CLOSED);
        }
    }

    public class Achievement
    {
        public string GlobalIdentifier;
        public double PercentageCompleted;
        public override string ToString() => GlobalIdentifier + " " + PercentageCompleted + "%";
    }

    public class LocalUser
    {
        public bool IsAuthenticated { get; internal set; }
        public void Authenticate(Action<bool, string> onCompletion)
        {
            // Sign-in depends only on the GAME_SERVICES_OFFLINE environment variable, where the
            // real plug-in signs in through the platform's game service.
            IsAuthenticated = Environment.GetEnvironmentVariable("GAME_SERVICES_OFFLINE") != "1";
            Console.WriteLine("[game services] sign-in " + (IsAuthenticated ? "succeeded" : "failed"));
            onCompletion(IsAuthenticated, IsAuthenticated ? null : "offline");
        }
        public override string ToString() => "local player";
    }

    public class GameServices
    {
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public LocalUser LocalUser { get; } = new LocalUser();

        public void ReportScoreWithGlobalID(string leaderboardId, long score, Action<bool, string> onCompletion)
        {
            if (LocalUser.IsAuthenticated) scores[leaderboardId] = Math.Max(score, scores.GetValueOrDefault(leaderboardId));
            Console.WriteLine("[game services] score " + leaderboardId + " = " + score);
            onCompletion(LocalUser.IsAuthenticated, LocalUser.IsAuthenticated ? null : "not signed in");
        }

        public void ReportProgressWithGlobalID(string achievementId, double percentage, Action<bool, string> onCompletion)
        {
            if (LocalUser.IsAuthenticated) progress[achievementId] = percentage;
            Console.WriteLine("[game services] achievement " + achievementId + " = " + percentage + "%");
            onCompletion(LocalUser.IsAuthenticated, LocalUser.IsAuthenticated ? null : "not signed in");
        }

        public void LoadAchievements(Action<Achievement[], string> onCompletion)
        {
            if (!LocalUser.IsAuthenticated) { onCompletion(null, "not signed in"); return; }
            onCompletion(progress.Select(p => new Achievement { GlobalIdentifier = p.Key, PercentageCompleted = p.Value }).ToArray(), null);
        }

        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            Console.WriteLine("[game services] achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
            onCompletion(null);
        }

        public void ShowLeaderboardUIWithGlobalID(string leaderboardId, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            Console.WriteLine("[game services] leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
            onCompletion(null);
        }
    }

    public class BillingProduct
    {
        public string ProductIdentifier;
        public bool IsConsumable;
        public string LocalizedPrice;
    }

    public enum eBillingTransactionState { PURCHASED, FAILED }

    public class BillingTransaction
    {
        public string ProductIdentifier;
        public eBillingTransactionState TransactionState;
    }

    public class Billing
    {
        public event Action<BillingProduct[], string> DidFinishProductsRequestEvent;
        public event Action<BillingTransaction> DidFinishProductPurchaseEvent;
        public event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

        internal void Forget()
        {
            DidFinishProductsRequestEvent = null;
            DidFinishProductPurchaseEvent = null;
            DidFinishRestoringPurchasesEvent = null;
        }

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            // Every product gets the fixed price $0.99 at once, where the real store looks each
            // product up and returns its own localized price.
            foreach (BillingProduct p in products) p.LocalizedPrice = "$0.99";
            DidFinishProductsRequestEvent?.Invoke(products, null);
        }

        public void BuyProduct(BillingProduct product)
        {
            // Every purchase ends FAILED unless Charge is overridden in a subclass set on
            // NPBinding.Billing, where a real store takes the payment.
            eBillingTransactionState state = Charge(product);
            Console.WriteLine("[store] buy " + product.ProductIdentifier + ": " + state);
            DidFinishProductPurchaseEvent?.Invoke(new BillingTransaction { ProductIdentifier = product.ProductIdentifier, TransactionState = state });
        }

        // No payment can be made here.
        protected virtual eBillingTransactionState Charge(BillingProduct product) => eBillingTransactionState.FAILED;

        public void RestorePurchases()
        {
            Console.WriteLine("[store] restore: nothing to restore");
            // Restore always reports an empty list, where the real store returns the user's
            // earlier purchases.
            DidFinishRestoringPurchasesEvent?.Invoke(new BillingTransaction[0], null);
        }
    }
}

namespace VoxelBusters.NativePlugins.UI
{
    public class NativeUI
    {
        public void ShowAlertDialogWithSingleButton(string title, string message, string button, Action<string> onCompletion)
        {
            Console.WriteLine("[alert] " + title + ": " + message + " [" + button + "]");
            onCompletion(button);
        }

        public void SetPopoverPointAtLastTouchPosition() { }
    }
}

namespace VoxelBusters.Utility
{
    public static class MonoBehaviourExtensions
    {
        // The app comes back to the front; nothing is paused in this engine.
        public static void ResumeUnity(this MonoBehaviour behaviour) { }
    }
}
