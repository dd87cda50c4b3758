/*
 * Spins a stone around its local up axis. While activated, speed rises toward maxSpeed at
 * acceleration per second of global delta time; while not activated, it falls to zero at the same
 * rate. The stone starts at full speed unless its quest reference already resolves, in which case
 * it starts stopped. Setting Activated later makes it spin up or wind down.
 */
using UnityEngine;


	/// <summary>
	/// Imitates the rotating stones to the quarry in the rift
	/// </summary>
	public class RiftRotatingStone : MonoBehaviour
	{
		public enum Direction
		{
			Forward,
			Backward
		}

		[SerializeField] private Direction direction;
		[SerializeField] private Quests.QuestReference questReference;

        [SerializeField]
        [ReadOnly] bool activated;

        float speed;

		[SerializeField] private float maxSpeed = 1f;
		[SerializeField] private float acceleration = 1f;

        public bool Activated {
            get {
                return this.activated;
            }

            set {
                this.activated = value;
            }
        }

        private void Awake()
		{
            this.activated = true;
            this.speed = this.maxSpeed;

			if (Quests.QuestManager.Resolve(this.questReference))
			{
                this.activated = false;
                this.speed = 0f;
			}
		}

		private void Update ()
		{
            if(this.activated) 
                this.speed = Mathf.Min(this.speed + this.acceleration * TimeManager.GlobalDeltaTime, this.maxSpeed);
            else 
                this.speed = Mathf.Max(this.speed - this.acceleration * TimeManager.GlobalDeltaTime, 0f);

            // Rotation stops only once the wind-down has clamped speed to exactly zero.
            if (this.speed > 0f) this.Rotate();
		}

		private void Rotate()
		{
			int dir = this.direction == Direction.Forward ? 1 : -1;
            this.transform.Rotate(Vector3.up * this.speed * dir * TimeManager.GlobalDeltaTime);
		}

    }
