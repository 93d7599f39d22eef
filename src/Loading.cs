using UnityEngine;

public class Loading : MonoBehaviour
{

 // Use this for initialization
 
 void Start()
 {

 }


 // Update is called once per frame
 void Update()
 {
     // Waits each frame until scene 2 (and for mode 1, scene 3) is fully streamed. Modes other than 0 or 1 load nothing.
     if (Application.GetStreamProgressForLevel(2) == 1)
     {

         Time.timeScale = 1;
         if (PlayerPrefs.GetInt("modeSelected") == 0)
             Application.LoadLevel(2);
         else if (PlayerPrefs.GetInt("modeSelected") == 1 && Application.GetStreamProgressForLevel(3) == 1)
             Application.LoadLevel(3);
     }
 }
}
