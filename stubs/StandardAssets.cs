// Stand-in for Unity's Standard Assets (Vehicles.Car and Utility): only the members that the
// scripts, the example and the tests call. No physics: CarAIControl moves CurrentSpeed directly.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float MaxSpeed = 50f;
        public float m_BrakeTorque = 600f;
        public float CurrentSpeed;
        public float CurrentSteerAngle;
        public int GearNum;
    }

    /// <summary>Speeds its CarController up towards MaxSpeed while driving with the handbrake off,
    /// and slows it to a standstill under m_BrakeTorque with the handbrake on.</summary>
    public class CarAIControl : MonoBehaviour
    {
        public float acceleration = 5f;
        bool driving, handbrake;

        public void SetDriving(bool value) => driving = value;
        public void SetHandbrake(bool value) => handbrake = value;

        void Update()
        {
            CarController car = GetComponent<CarController>();
            if (handbrake)
                car.CurrentSpeed = Mathf.Clamp(car.CurrentSpeed - car.m_BrakeTorque / 100f * Time.deltaTime, 0f, car.MaxSpeed);
            else if (driving)
                car.CurrentSpeed = Mathf.Clamp(car.CurrentSpeed + acceleration * Time.deltaTime, 0f, car.MaxSpeed);
            car.GearNum = Mathf.Clamp((int)(car.CurrentSpeed / car.MaxSpeed * 5f), 0, 4);
        }
    }
}

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour { }

    public class WaypointProgressTracker : MonoBehaviour
    {
        public WaypointCircuit circuit;
        public void SetCircuit(WaypointCircuit newCircuit) => circuit = newCircuit;
    }
}
