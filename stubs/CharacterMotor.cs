// Stand-in for the Standard Assets CharacterMotor: StartDemo enables it so that passengers walk into the train; the walk itself is not simulated.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
}
