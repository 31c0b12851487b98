/*
 * A UIButton that also holds a reference to a Fadeable component.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsButton : UIButton {

    public Fadeable component;
}
