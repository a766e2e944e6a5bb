/*
 * Persistent singleton that survives scene loads and coordinates level flow, respawning and death.
 * It holds one saved position, set by checkpoints and the entrance elevator through QuickSave and
 * restored by QuickLoad two seconds after PlayerDeath. On each scene load, OnSceneLoaded either
 * hands the stored results to the level-complete screen or, in a gameplay scene, seeds the saved
 * position from the player and starts the first entrance elevator found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    private LevelDat results;

    private Vector3 SavedPosition;
    public GameObject deathPart;
    GameObject deathRef;

    private void Awake()
    {
        if (instance != null)
        {
            // Any later copy destroys its whole GameObject, so only the first manager's data and
            // callbacks persist.
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Subscribing only on the surviving instance keeps OnSceneLoaded from running once per
            // copy.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
    }
    GameObject myPlayer;
    public GameObject player
    {
        get
        {
            // The cached player is searched for again whenever it reads as null, including after a
            // scene change destroys the previous one.
            if (myPlayer == null)
            {
                myPlayer = GameObject.FindGameObjectWithTag("Player");
            }
            return myPlayer;
        }
    }
    public void LevelComplete(LevelDat _dat)
    {
        // Stored so OnSceneLoaded can pass it to LevelCompleteUI once the results scene has
        // loaded.
        results = _dat;
        SceneManager.LoadScene("InBetweenScene");
    }

    public void MoveTo(string _SceneName)
    {
        SceneManager.LoadScene(_SceneName);
    }
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "TitleScreen")
        {
        }
        else if (scene.name == "InBetweenScene")
        {
            LevelCompleteUI ui = FindObjectOfType<LevelCompleteUI>();
            ui.Go(results);
        }
        else
        {
            // Defaults the respawn point to the player's placement in the scene; the entrance
            // elevator then overwrites it through QuickSave.
            SavedPosition = player.transform.position;
            ElevatorScript[] elevs = FindObjectsOfType<ElevatorScript>();
            for (int i = 0; i < elevs.Length; i++)
            {
                if (elevs[i].EnteranceElevator)
                {
                    elevs[i].LevelEnterance();
                    // Only the first entrance elevator returned is started.
                    break;
                }
            }
        }
    }

    public void QuickSave(Vector3 pos)
    {
        SavedPosition = pos;
    }

    public void QuickLoad()
    {
        
        // The player is moved and marked alive before being reactivated, so it reappears already
        // at the saved point.
        player.transform.position = SavedPosition;
        player.GetComponent<PlayerInfo>().dead = false;
        player.SetActive(true);
    }

    public void PlayerDeath()
    {
        player.SetActive(false);
        // The death effect spawns where the hidden player was, since deactivating does not move
        // it.
        Instantiate(deathPart, player.transform.position, Quaternion.identity);
        if (player.GetComponent<PlayerShoot>().activeProjectile)
        {
            // Any live projectile is removed so it cannot act while the player is dead or after
            // respawn.
            Destroy(player.GetComponent<PlayerShoot>().activeProjectile.gameObject);
        }
        StartCoroutine(deathCRT());
    }
    public void CloseGame()
    {
        Application.Quit();
    }
    IEnumerator deathCRT()
    {
        yield return new WaitForSeconds(2f);
        GameManager.instance.QuickLoad();
    }

    IEnumerator GoToNextScene(LevelDat _dat)
    {
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene(_dat.NextScene);
    }
}
