using UnityEngine;

/// <summary>
/// Lets a button choose its store type from a nested enum whose only value is WP8.
/// </summary>
public class WP8PayBtn : MonoBehaviour {

    public BuyEventArgs.eStoreType storeType;

    public class BuyEventArgs
    {
        public enum eStoreType
        {
            WP8
        }
    }
}
