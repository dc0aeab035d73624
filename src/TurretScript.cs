using UnityEngine;

/// <summary>
/// Turns toward the object named "hero" while it is within 14 units and fires a burst of particles
/// and sound every shootingSpeed seconds.
/// </summary>
public class TurretScript : MonoBehaviour
{
    public float shootingSpeed = 2f; // Temps entre chaque tir en secondes

    public float turretSpeed = 5f; // Vitesse de rotation de la tourelle

    private GameObject cible; // Référence à l'objet cible à atteindre

    private double timer = 0; // Compteur de temps pour calculer le temps passé

    private double save = 0; // Variable pour stocker l'ancien temps

    private ParticleSystem ps; // Référence au système de particules

    private AudioSource ase; // Référence à l'AudioSource

    private Quaternion startRot;

    // Start is called before the first frame update
    void Start()
    {
        // Update assumes an object named "hero" exists; without one it throws on every frame.
        cible = GameObject.Find("hero"); // Recherche d'un objet avec le nom "hero" dans la scène

        ps = GetComponent<ParticleSystem>(); // Récupération du composant ParticleSystem

        ase = GetComponent<AudioSource>(); // Récupération du composant AudioSource

        // Stops sound and particles at start so nothing plays before the first burst.
        ase.Stop(); // Arrêt de l'AudioSource

        ps.Stop(); // Arrêt du système de particules

        startRot = this.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        save = timer;
        timer += Time.deltaTime; // Incrémente le compteur de temps avec le temps écoulé depuis la dernière mise à jour


        // Calcul de la différence de position entre la tourelle et la cible
        Vector3 difference = cible.transform.position;


        // The range check is 2D, so any difference in z is ignored.
        if (Vector2.Distance(this.transform.position, difference) < 14)
        {
            difference = difference - this.transform.position;

            // The 180-degree offset makes the turret's local negative x axis point at the target.
            float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

            // Rotation de la tourelle vers la cible avec une vitesse donnée
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.AngleAxis(rotZ - 180, Vector3.forward), Time.deltaTime * turretSpeed);


            if (timer >= shootingSpeed && save < shootingSpeed)
            {
                startShooting();
            }

            // A burst lasts 0.08 s. stopShooting resets the timer, so bursts repeat about every
            // shootingSpeed + 0.08 seconds.
            if (timer >= shootingSpeed + 0.08f)
            {
                stopShooting();
            }
        }
        else
        {
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, startRot, Time.deltaTime * turretSpeed);

            // Resetting the timer every frame while out of range delays the first shot by a full
            // shootingSpeed after the target comes within range.
            stopShooting();
        }
    }

    // Méthode pour démarrer le tir
    public void startShooting()
    {
        var em = ps.emission; // Récupération du module d'émission de particules

        em.enabled = true; // Activation du module d'émission

        ps.Play(); // Démarrage du système de particules

        ase.Play(); // Démarrage de l'AudioSource
    }

    public void stopShooting()
    {
        var em = ps.emission; // Récupération du module d'émission de particules

        em.enabled = false; // Desactivation du module d'émission

        ps.Stop(); // Arret du système de particules

        timer = 0; // Réinitialisation du compteur de temps
    }
}
