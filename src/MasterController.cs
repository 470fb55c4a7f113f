/*
 * Maps keyboard keys to the fighter controller each frame: D and A walk right and left, W jumps, S
 * ducks, and J, I, K and L fire attacks 1 to 4.
 */
using UnityEngine;

public class MasterController : MonoBehaviour
{
    public FighterMainController mainController;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame a key is held, so a held key repeats its call each frame,
        // and several keys can act in the same frame.
        if (Input.GetKey(KeyCode.D))
        {
            mainController.Walk(1);
        }
        if (Input.GetKey(KeyCode.A))
        {
            mainController.Walk(-1);
        }
        if (Input.GetKey(KeyCode.W))
        {
            mainController.Jump();
        }
        if (Input.GetKey(KeyCode.S))
        {
            mainController.Duck();
        }

        if (Input.GetKey(KeyCode.J))
        {
            mainController.Attack(1);
        }
        if (Input.GetKey(KeyCode.I))
        {
            mainController.Attack(2);
        }
        if (Input.GetKey(KeyCode.K))
        {
            mainController.Attack(3);
        }
        if (Input.GetKey(KeyCode.L))
        {
            mainController.Attack(4);
        }
    }

    public void Attack(int attack)
    {
        mainController.Attack(attack);
    }
}
