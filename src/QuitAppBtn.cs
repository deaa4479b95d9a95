/*
 * Button widget that quits the application when it is touched.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class QuitAppBtn : ButtonWidget
{

    protected override void DoTouch()
    {
        Application.Quit();
    }

}
