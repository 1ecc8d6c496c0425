/*
 * Lists the two tower states: active, or being dragged for placement.
 */
using UnityEngine;

public enum ETowerState { ETowerState_Active, ETowerState_Dragged }
