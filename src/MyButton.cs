/*
 * A UI Button that, after its normal click and press handling, also reports press-down and click
 * to UserInputManager with its own GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyButton : Button
{
  public override void OnPointerClick(PointerEventData eventData)
  {
    base.OnPointerClick(eventData);
    UserInputManager.TriggerButtonUpEvent(this.gameObject);
  }

  public override void OnPointerDown(PointerEventData eventData)
  {
    base.OnPointerDown(eventData);
    UserInputManager.TriggerButtonDownEvent(this.gameObject);
  }

  /// <summary>
  /// Enter and exit only defer to Button, raising no extra events.
  /// </summary>
  public override void OnPointerEnter(PointerEventData eventData)
  {
    base.OnPointerEnter(eventData);
  }

  public override void OnPointerExit(PointerEventData eventData)
  {
    base.OnPointerExit(eventData);
  }
}
