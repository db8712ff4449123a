// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, presence and the Guide),
// which MonoGame does not have. Nobody is signed in unless a test signs a gamer in, the store
// answers unpaid (Guide.IsTrialMode is true until a test's own call sets it) and
// Guide.ShowMarketplace sells nothing. Only the members that the game calls are here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The component that keeps gamer services running. The stand-in has nothing to run.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public enum GamerPresenceMode
    {
        AtMenu,
        InMenu,
        MainMenu,
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
        public int PresenceValue { get; set; }
    }

    public class GamerPrivileges
    {
        /// <summary>
        /// A signed-in profile may buy content unless a test says otherwise.
        /// </summary>
        public bool AllowPurchaseContent { get; set; } = true;
    }

    public class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }

        /// <summary>
        /// The gamers signed in now. Indexing by a pad with nobody signed in gives null.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        SignedInGamer(PlayerIndex playerIndex, string gamertag)
        {
            PlayerIndex = playerIndex;
            Gamertag = gamertag;
            Presence = new GamerPresence();
            Privileges = new GamerPrivileges();
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPresence Presence { get; private set; }
        public GamerPrivileges Privileges { get; private set; }

        /// <summary>
        /// Signs a profile in on a pad, as a player would from the dashboard, and raises SignedIn.
        /// </summary>
        public static SignedInGamer SignIn(PlayerIndex playerIndex, string gamertag)
        {
            SignOut(playerIndex);
            SignedInGamer gamer = new SignedInGamer(playerIndex, gamertag);
            SignedInGamers.Add(gamer);
            if (SignedIn != null)
                SignedIn(null, new SignedInEventArgs(gamer));
            return gamer;
        }

        /// <summary>
        /// Signs out whoever is signed in on a pad and raises SignedOut.
        /// </summary>
        public static void SignOut(PlayerIndex playerIndex)
        {
            SignedInGamer gamer = SignedInGamers[playerIndex];
            if (gamer == null)
                return;
            SignedInGamers.Remove(gamer);
            if (SignedOut != null)
                SignedOut(null, new SignedOutEventArgs(gamer));
        }
    }

    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers.Find(gamer => gamer.PlayerIndex == index); }
        }

        internal void Add(SignedInGamer gamer)
        {
            gamers.Add(gamer);
        }

        internal void Remove(SignedInGamer gamer)
        {
            gamers.Remove(gamer);
        }

        public IEnumerator<SignedInGamer> GetEnumerator()
        {
            // A copy, so a handler may sign gamers in or out while the game walks the list.
            return new List<SignedInGamer>(gamers).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    /// <summary>
    /// The system overlay. It never opens here.
    /// </summary>
    public static class Guide
    {
        static bool isTrialMode = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// True: the store stand-in answers that the game is not paid for. Only a test's own call
        /// sets it to false.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }

        /// <summary>
        /// Counts the times the marketplace was asked for. It sells nothing, so the trial stays.
        /// </summary>
        public static int MarketplaceRequests { get; private set; }

        public static void ShowMarketplace(PlayerIndex player)
        {
            MarketplaceRequests++;
        }
    }
}
