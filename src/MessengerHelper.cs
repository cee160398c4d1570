/*
 * Survives scene changes and calls Messenger.Cleanup whenever a level loads.
 */
using UnityEngine;
public sealed class MessengerHelper : MonoBehaviour {
    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    public void OnLevelWasLoaded(int unused) {
        Messenger.Cleanup();
    }
}
