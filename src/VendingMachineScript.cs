using UnityEngine;

public class VendingMachineScript : MonoBehaviour
{
    public GameObject vendingPrefab; // Objet préfabriqué à générer

    public double generateDelay = 1; // Délai entre chaque génération d'objets (en secondes)

    private float generateTime; // Compteur de temps pour le délai de génération

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Time from every collider staying in the trigger is added up, not just the hero's.
        generateTime += Time.deltaTime;

        if (collision.gameObject.name.Contains("hero") && generateTime > generateDelay)
        {
            // Spawns 2 units above the hero.
            Instantiate(vendingPrefab, collision.gameObject.transform.position + new Vector3(0, 2, 0), Quaternion.identity);

            generateTime = 0f;
        }
    }
}
