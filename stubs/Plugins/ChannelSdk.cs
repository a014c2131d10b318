// Stand-in for the channel (publisher) sign-in SDK, JLEventListener. This machine has no
// channel account, so login() signs nobody in; it only says so in the log. Players sign in
// through the game's own account panel.
using UnityEngine;

public class JLEventListener
{
    public static readonly JLEventListener instance = new JLEventListener();

    public void login()
    {
        Debug.Log("JLEventListener.login: no channel account on this machine; nobody signed in");
    }
}
