/*
 * Runs a two-door elevator that either brings the player into a level or ends it. The doors slide
 * every frame toward the position given by Open, so the other methods only flip that flag.
 * GameManager calls LevelEnterance after a scene loads; the entrance branch hides the player,
 * saves a respawn point and plays a timed sequence, while an exit elevator opens and closes on
 * trigger contact and W starts a delayed hand-off to GameManager.LevelComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entrance elevators run the arrival sequence; exit elevators open on the player's contact and
/// finish the level on W.
/// </summary>
public class ElevatorScript : MonoBehaviour
{

    public GameObject DoorL;
    public GameObject DoorR;
    public GameObject MonkaS;
    public bool Open;
    public bool EnteranceElevator;

    // Update is called once per frame
    void Update()
    {
        // Lerping at 4*deltaTime eases each door toward 2 units out from its closed position of 0:
        // the right door goes to +2, the left to -2.
        DoorR.transform.localPosition = Vector3.Lerp(DoorR.transform.localPosition, new Vector3((Open ? 2 : 0), 0, 0), 4f * Time.deltaTime);
        DoorL.transform.localPosition = Vector3.Lerp(DoorL.transform.localPosition, new Vector3((Open ? -2 : 0), 0, 0), 4f * Time.deltaTime);

        if(Input.GetKeyDown(KeyCode.W) && Open && !EnteranceElevator)
        {
            // Clearing Open closes the doors and makes the W condition fail afterward, so the
            // completion coroutine starts only once.
            GameObject.FindGameObjectWithTag("Player").SetActive(false);
            MonkaS.SetActive(true);
            Open = false;
            StartCoroutine(lvlCompleteCRT());
        }
    }
    IEnumerator lvlCompleteCRT()
    {
        yield return new WaitForSeconds(3f);
        GameManager.instance.LevelComplete(LevelDat.instance);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (!EnteranceElevator && other.tag == "Player")
        {
            Open = true;
        }

    }

    public void LevelEnterance()
    {
        if (EnteranceElevator)
        {
            GameObject _player = GameObject.FindGameObjectWithTag("Player");
            _player.SetActive(false);
            // The respawn point sits below and left of the elevator's origin, so a death before
            // any checkpoint returns the player here.
            _player.transform.position = transform.position + new Vector3(-0.25f,-1f,0);
            GameManager.instance.QuickSave(_player.transform.position);
            // The camera follows the elevator while the player is hidden and is handed back in
            // EnteranceCRT.
            CamScript.instance.Target = transform;
            StartCoroutine(EnteranceCRT(_player));
        }
    }

    /// <summary>
    /// The sequence takes 3 seconds: a 1.5 second wait, 1 second with the doors opening, then the
    /// player appears and the doors close 0.5 seconds later.
    /// </summary>
    IEnumerator EnteranceCRT(GameObject _player)
    {
        
        yield return new WaitForSeconds(1.5f);
        MonkaS.SetActive(true);
        Open = true;
        yield return new WaitForSeconds(1);
        MonkaS.SetActive(false);
        _player.SetActive(true);
        CamScript.instance.Target = _player.transform;
        yield return new WaitForSeconds(.5f);
        Open = false;


    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (!EnteranceElevator && other.tag == "Player")
        {
            Open = false;
        }

    }
}
