/*
 * Drives the in-game HUD: each frame it scales the recharge bar to the shot's charge, switches
 * projectile type on scroll or the Switch Tool axis, reloads the scene on R and recolors the tool
 * tabs. Tab i stands for the projectile whose enum value is i.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    public Image[] uiToolTabs;

    [SerializeField]
    GameObject barAnchor;

    PlayerShoot ps;
    PlayerInfo pi;

    float scrollWheel, lastScrollWheel;

    [SerializeField]
    Color activeColor;
    [SerializeField]
    Color inactiveColor;

    private void Awake()
    {
        ps = FindObjectOfType<PlayerShoot>();
        pi = ps.GetComponent<PlayerInfo>();

        UpdateToolTabs();
    }

    private void Update()
    {
        // The wheel reading is negated, so a negative wheel reading steps the selection forward.
        scrollWheel = -Input.GetAxisRaw("Mouse ScrollWheel") + Input.GetAxisRaw("Switch Tool");

        barAnchor.transform.localScale = new Vector3(shootDat.Recharge, 1f, 1f);

        if(Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        // Acts only when the input value changes, so a held axis switches once; Sign turns any
        // reading into a step of plus or minus one.
        if (scrollWheel != 0 && lastScrollWheel != scrollWheel)
        {
            shootDat.SwitchTool((int)Mathf.Sign(scrollWheel));
        }
        // Every frame, so the tabs also show the selection that PlayerShoot.Start set after Awake.
        UpdateToolTabs();

        lastScrollWheel = scrollWheel;
    }

    PlayerShoot shootDat
    {
        get
        {
            if (ps == null)
            {
                ps = FindObjectOfType<PlayerShoot>();
            }
            return ps;
        }
    }

    void UpdateToolTabs()
    {
        for (int i = 0; i < uiToolTabs.Length; i++)
        {
            if (i == (int)ps.ProjectileSelected)
            {
                uiToolTabs[i].color = activeColor;
                uiToolTabs[i].GetComponent<RectTransform>().localScale = Vector3.one;
            }
            else
            {
                uiToolTabs[i].color = inactiveColor;
                uiToolTabs[i].GetComponent<RectTransform>().localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }
        }
    }
}
