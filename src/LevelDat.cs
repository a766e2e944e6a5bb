/*
 * Per-level data: par and running counters for shots and time, scene names for results and
 * progression, a fall-death height, and which bullet types are allowed. Awake registers it as the
 * static instance, zeroes the counters and enables the scene UIController's first three tool tabs
 * from the three flags; Update adds frame time to CurTime.
 */
using UnityEngine;

public class LevelDat : MonoBehaviour
{
    public static LevelDat instance;
    public int ShotPar;
    public int CurShot;
    public float TargetTime;
    public float WorstTime;
    public float CurTime;
    public string SceneName;
    public string NextScene;

    public float minYBound = -100;
    private UIController ui;
    [Header("Bullet Types")]
    public bool CanUseNorm = true;
    public bool CanUseBouncy = true;
    public bool CanUseSticky = true;
    private void Awake()
    {
        instance = this;
        CurShot = 0;
        CurTime = 0;
        ui = FindObjectOfType<UIController>();
        ui.uiToolTabs[0].enabled = CanUseNorm;
        ui.uiToolTabs[1].enabled = CanUseBouncy;
        ui.uiToolTabs[2].enabled = CanUseSticky;
    }
    // Update is called once per frame
    void Update()
    {

        CurTime += Time.deltaTime;
    }
}
