using UnityEngine;
using UnityEngine.SceneManagement;

public class HeroScript : MonoBehaviour
{
    // Quand le héros meurt, le niveau recommence
    public void Die()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name); // Rechargement de la scène active
    }
}
