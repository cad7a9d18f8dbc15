/*
 * Holds the shared static score and writes it into the attached Text, and since IsWin starts true,
 * the text refreshes every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class Score : MonoBehaviour
{
   public static  bool IsWin = true;

   public Text winText;

   public static int score = 0;

    void Start()
    {
        winText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {       
        if(Input.GetKeyUp(KeyCode.P)){
            Win();
        }
        if(IsWin){
            Win();
        }
    }

    public void Win(){
        winText.text = "Punkty "+score;
    }
}
