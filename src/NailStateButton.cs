/*
 * Button that shows a finger or a hand sprite for its NailButtonState and forwards clicks to
 * onStateClick. It starts in the Finger state.
 */
using UnityEngine;
using ZenmeNia;
using System;

public class NailStateButton : TallenorUINormalButton {

    [SerializeField]
    private Sprite m_SpiteHand;
    [SerializeField]
    private Sprite m_SpiteFinger;
    private NailButtonState m_State;
    /// <summary>
    /// Defaults to an empty delegate, so OnClick can call it without a null check.
    /// </summary>
    public Action onStateClick = () => { };

    public void SetState(NailButtonState state) {
        // Setting the current state again does nothing, so the sprite changes only when the state
        // changes.
        if (m_State == state) {
            return;
        }
        m_State = state;
        if (state == NailButtonState.Finger) {
            MainImage.sprite = m_SpiteFinger;
        } else {
            MainImage.sprite = m_SpiteHand;
        }

    }

    protected override void Start() {
        base.Start();
        SetState(NailButtonState.Finger);
    }

    protected override void OnClick() {
        base.OnClick();
        onStateClick();
    }
}
