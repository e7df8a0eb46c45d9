/*
 * Settings panel. Its sliders forward their values to AudioMgr's music and effect volume setters.
 * The resolution dropdown lists ResolutionType names and applies the picked size in windowed mode.
 * ShowMe syncs the sliders from AudioMgr's stored volumes each time the panel is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("SettingPanel");
        });
        GetControl<Slider>("Slider_MusicValue").onValueChanged.AddListener((float value) =>
        {
            AudioMgr.GetInstance().ChangeBKValue(value);
        });
        GetControl<Slider>("Slider_ClipValue").onValueChanged.AddListener((float value) =>
        {
            AudioMgr.GetInstance().ChangeSoundValue(value);
        });
        // Options are appended after any existing ones, so the index cast below matches the enum
        // only when the dropdown starts empty; for example, index 1 maps to mid, 1280x720.
        GetControl<Dropdown>("Dropdown_Resolution").AddOptions(new List<string>(Enum.GetNames(typeof(ResolutionType))));
        GetControl<Dropdown>("Dropdown_Resolution").onValueChanged.AddListener((int value) =>
        {
            SetResolution((ResolutionType)value);
        });
    }
    public void SetResolution(ResolutionType type)
    {
        switch (type)
        {
            case ResolutionType.little:
                Screen.SetResolution(800, 480, false);
                break;
            case ResolutionType.mid:
                Screen.SetResolution(1280, 720, false);
                break;
            case ResolutionType.big:
                Screen.SetResolution(1920, 1080, false);
                break;
            default:
                break;
        }
    }

    private void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // Setting value raises onValueChanged once listeners are attached, pushing the same values
        // back to AudioMgr.
        GetControl<Slider>("Slider_MusicValue").value = AudioMgr.GetInstance().bkValue;
        GetControl<Slider>("Slider_ClipValue").value = AudioMgr.GetInstance().soundValue;
    }
}
