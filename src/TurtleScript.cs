using UnityEngine;

public class TurtleScript : MonoBehaviour
{
    private Vector3 startpos; // Position initiale de l'objet

    private GameObject hero;

    private bool isMoving;

    private Rigidbody2D rb;

    private double timeDelay = 0;

    private AudioSource ase;

    private GameObject leftLeg;
    private GameObject rightLeg;

    private JointMotor2D motor; // Référence au composant "JointMotor2D" pour gérer la rotation des pattes

    // Start is called before the first frame update
    void Start()
    {
        hero = GameObject.Find("hero");

        startpos = transform.position; // Récupérer la position initiale
        rb = GetComponent<Rigidbody2D>();

        ase = GetComponent<AudioSource>();

        leftLeg = transform.Find("turtle_leg_left").gameObject;
        rightLeg = transform.Find("turtle_leg_right").gameObject;

        // JointMotor2D is a struct, so this is a copy. Changes take effect only when it is
        // assigned back to both legs below.
        motor = leftLeg.GetComponent<HingeJoint2D>().motor; // Récupérer le composant "JointMotor2D" pour gérer la rotation des pattes
    }

    // Update is called once per frame
    void Update()
    {
        timeDelay += Time.deltaTime;

        // Chases within 10 units, measured in 3D.
        if (Vector3.Distance(this.transform.position, hero.transform.position) < 10)
        {
            isMoving = true;

            // Only starts the clip when it is silent, so it is not restarted every frame.
            if (!ase.isPlaying)
            {
                ase.Play();
            }
            
        }
        else
        {
            isMoving = false;
        }

        if (isMoving)
        {
            // The sign of the motor speed sets the walking direction. Negative walks toward a hero
            // on the right.
            if (hero.transform.position.x - transform.position.x > 0)
            {
                motor.motorSpeed = -500;
            }
            else
            {
                motor.motorSpeed = 500;
            }
        }
        else
        {
            motor.motorSpeed = 0;
        }

        leftLeg.GetComponent<HingeJoint2D>().motor = motor;
        rightLeg.GetComponent<HingeJoint2D>().motor = motor;

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider whose name contains "hero" triggers the kill. Die is called on the hero
        // found at start.
        if (collision.gameObject.name.Contains("hero"))
        {
            hero.GetComponent<HeroScript>().Die();
        }
    }
}
