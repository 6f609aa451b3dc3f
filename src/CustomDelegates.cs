/*
 * Declares callback signatures that return nothing. Some take no arguments, the button and slide
 * ones take the GameObject involved, and ScreenTouch takes a Vector2 position.
 */
using UnityEngine;

public delegate void AnimationHandDone();

public delegate void BeginScreenTouch();

public delegate void ButtonDown(GameObject button);

public delegate void ButtonHover(GameObject button);

public delegate void ButtonUp(GameObject button);

public delegate void EndScreenTouch();

public delegate void LogoAnimationComplete();

public delegate void NegativeTransitionDone();

public delegate void PositiveTransitionDone();

public delegate void ScreenTouch(Vector2 position);

public delegate void SlidePressed(GameObject button);
