using UnityEngine;

// A bomb bursts like a rocket. It leaves the plane with the plane's velocity and falls by its
// rigidbody's gravity.
public class BombScript : RocketScript 
{
}
