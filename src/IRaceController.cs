/*
 * Race controller contract for switching input on and off.
 */
using UnityEngine;

public interface IRaceController
{
    void ActivateInput();
    void DeactivateInput();
}
