/*
 * Static helpers that scale the current screen against a 1024x640 reference and sort the main
 * camera's aspect ratio into bands.
 */
using UnityEngine;

public class ScreenUtil
{

  public static float getScreenRateX()
  {
    return Screen.width/1024f;
  }

  public static float getScreenRateY()
  {
    return Screen.height/640f;
  }

  public static bool is16on9Screen()
  {
    // A 1920x1080 view has aspect about 1.778, which falls in this band.
    return Camera.main.aspect >= 1.7 && Camera.main.aspect < 1.8;
  }

  public static bool is16on10Screen()
  {
    return Camera.main.aspect >= 1.6 && Camera.main.aspect < 1.7;

  }

  public static bool isOn5on4Screen()
  {
    return Camera.main.aspect >= 1.25 && Camera.main.aspect < 1.33;
  }

  public static void changeScreenResolution(ScreenDimensions size, bool fullscreen)
  {
    Screen.SetResolution(size.width, size.height, fullscreen);
  }
}
