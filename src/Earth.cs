/*
 * Ends the game when anything enters this object's trigger: the object is destroyed, an explosion
 * appears at the origin, a countdown from 5 to GO is shown, and the scene is reloaded after six
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System;
using System.Threading.Tasks;

public class Earth : MonoBehaviour
{
    public GameObject explodion;
    public Text gameover;
    public Text gameoverCounter;
    /// <summary>
    /// The game-over texts stay hidden until a hit, and their active state also serves as the flag
    /// that the game has ended.
    /// </summary>
    void Start(){
         gameover.gameObject.SetActive(false);
        gameoverCounter.gameObject.SetActive(false);
    }
    void OnTriggerEnter(Collider other){
        // Makes a second trigger a no-op once the game is over.
        if (gameover.gameObject.activeSelf) return;
        Destroy(gameObject);
        triggerExplodion();
    }
    void triggerExplodion(){
        GameObject newExplodion;
        newExplodion = Instantiate(explodion);
        newExplodion.transform.position = new Vector3(0, 0, 0);
        gameover.gameObject.SetActive(true);
        gameoverCounter.gameObject.SetActive(true);
        // Captured here because Unity UI may only be changed from the main thread, and each
        // continuation fires one second after the previous one.
        TaskScheduler mainThread = TaskScheduler.FromCurrentSynchronizationContext();
        Task.Delay(0).ContinueWith(t => gameoverCounter.text = "5", mainThread);
        Task.Delay(1000).ContinueWith(t => gameoverCounter.text = "4", mainThread);
        Task.Delay(2000).ContinueWith(t => gameoverCounter.text = "3", mainThread);
        Task.Delay(3000).ContinueWith(t => gameoverCounter.text = "2", mainThread);
        Task.Delay(4000).ContinueWith(t => gameoverCounter.text = "1", mainThread);
        Task.Delay(5000).ContinueWith(t => gameoverCounter.text = "GO", mainThread);
        Task.Delay(6000).ContinueWith(t => {
            Restart();
        }, mainThread);
    }

        void Restart()
    {
    // Reloading the active scene by name restarts the level; static fields such as Score.score are
    // not reset by it, so the score is reset here.
    Score.score = 0;
    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    Console.WriteLine("XD");
    }
    void Update()
    {
        
    }
}
