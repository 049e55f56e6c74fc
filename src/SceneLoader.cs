using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    // aqui añadimos todos los scenes usados en el juego
    public string[] scenesToLoad;


    IEnumerator Start()
    {
        // hacemos que cargue el scene en el array
        for (int i = 0; i < scenesToLoad.Length; i++)
        {
            // Additive loading keeps this scene and stacks the others onto it. Loading completes
            // on a later frame, not within the call.
            SceneManager.LoadScene(scenesToLoad[i], LoadSceneMode.Additive);
        }
        // determinamos que sea esperable, y cuanto

        yield return new WaitForSeconds(2f);

        // aqui le indicamos que el segundo scene sea el template base de identificación de nuestros sistemas
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(scenesToLoad[1]));
    }
}
