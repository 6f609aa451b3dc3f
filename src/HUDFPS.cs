/*
 * Shows an averaged frame rate on screen, recomputed every updateInterval seconds and kept in a
 * static string shared by all instances.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
  public GUIStyle aaa;
  private float accum;
  private int frames;
  private float timeleft;
  public static string displayFPS;
  public float updateInterval = 0.5f;

  private void Start()
  {
    this.timeleft = this.updateInterval;
  }

  private void Update()
  {
    this.timeleft -= Time.deltaTime;
    // Sums per-frame rates; for example, 30 frames of 1/60 s at time scale 1 give 1800, averaged
    // to "60.00 FPS".
    this.accum += Time.timeScale / Time.deltaTime;
    ++this.frames;
    if (this.timeleft > 0.0f)
      return;
    HUDFPS.displayFPS = string.Format("{0:F2} FPS", this.accum / this.frames);
    this.timeleft = this.updateInterval;
    this.accum = 0.0f;
    this.frames = 0;
  }

  private void OnGUI()
  {
    GUI.Label(new Rect(Screen.width / 2 - Screen.width / 7, Screen.height - Screen.height / 40, 300f, 100f), "TJ v1.9: " + HUDFPS.displayFPS, this.aaa);
  }
}
