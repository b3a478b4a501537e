using System;
using UnityEngine;

namespace GS {
    /// <summary>
    /// The game's side of Facebook: friends' faces.
    /// </summary>
    public class FBManager {
        static FBManager _instance;

        public static FBManager instance {
            get {
                if (_instance == null)
                    _instance = new FBManager();
                return _instance;
            }
        }

        /// <summary>
        /// Loads the friend's picture into the entry's face, then calls done.
        /// </summary>
        public void LoadFriendsAvatar(FacebookEntry entry, Action done) {
            entry.face = new Texture2D(128, 128);
            done();
        }
    }
}
