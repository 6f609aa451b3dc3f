/*
 * Uses the level-completed screen's behavior unchanged under its own component type.
 */
using UnityEngine;

public class LevelFailedBoxes : LevelCompletedController
{
}
