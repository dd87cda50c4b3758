// Part of the engine stand-in (UnityEngine): the physics world — the live colliders and rigidbodies, the
// queries behind Physics.*, the sweep that stops a moving box at solid colliders, and each physics step's
// rigidbody motion, collision messages and trigger messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The state and the work of the physics stand-in. Colliders are their bounds. Each physics step moves the
	/// non-kinematic rigidbodies, then sends OnCollisionEnter/Stay/Exit for bodies touching solid colliders and
	/// OnTriggerEnter/Stay/Exit for controllers and rigidbodies overlapping triggers. A collider that is disabled,
	/// deactivated or destroyed leaves its pairs without an exit message, as the engine does.
	/// </summary>
	internal static class PhysicsWorld
	{
		/// <summary>How far apart two boxes may be and still count as touching, and how deep they may overlap
		/// before a moving box is pushed out.</summary>
		internal const float Skin = 0.001f;

		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static bool queriesHitTriggers = true;

		private static readonly Dictionary<PairKey, bool> triggerPairs = new Dictionary<PairKey, bool>();
		private static readonly Dictionary<PairKey, Vector3> contactPairs = new Dictionary<PairKey, Vector3>();
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> withArgument = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		private static bool hooked;

		/// <summary>A collider with its world bounds, taken once per sweep.</summary>
		internal struct Obstacle
		{
			internal Collider collider;
			internal Bounds bounds;
		}

		/// <summary>An unordered pair of colliders.</summary>
		private struct PairKey : IEquatable<PairKey>
		{
			internal readonly Collider a;
			internal readonly Collider b;

			internal PairKey(Collider x, Collider y)
			{
				if (x.GetInstanceID() <= y.GetInstanceID())
				{
					a = x;
					b = y;
				}
				else
				{
					a = y;
					b = x;
				}
			}

			internal bool Involves(Collider c)
			{
				return ReferenceEquals(a, c) || ReferenceEquals(b, c);
			}

			public bool Equals(PairKey other)
			{
				return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b);
			}

			public override bool Equals(object obj)
			{
				return obj is PairKey && Equals((PairKey)obj);
			}

			public override int GetHashCode()
			{
				return a.GetInstanceID() * 397 ^ b.GetInstanceID();
			}
		}

		internal static void Reset()
		{
			Hook();
			colliders.Clear();
			bodies.Clear();
			triggerPairs.Clear();
			contactPairs.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
			queriesHitTriggers = true;
		}

		private static void Hook()
		{
			if (!hooked)
			{
				hooked = true;
				PlayerLoop.PhysicsStep += Step;
			}
		}

		internal static void Add(Collider c)
		{
			Hook();
			if (!colliders.Contains(c))
			{
				colliders.Add(c);
			}
		}

		internal static void Remove(Collider c)
		{
			colliders.Remove(c);
		}

		internal static void Add(Rigidbody body)
		{
			Hook();
			if (!bodies.Contains(body))
			{
				bodies.Add(body);
			}
		}

		internal static void Remove(Rigidbody body)
		{
			bodies.Remove(body);
		}

		/// <summary>The colliders that take part now.</summary>
		internal static List<Collider> Live()
		{
			List<Collider> live = new List<Collider>(colliders.Count);
			foreach (Collider c in colliders.ToArray())
			{
				if (c.IsLive)
				{
					live.Add(c);
				}
			}

			return live;
		}

		// ----- Queries -----

		internal static bool HitsTriggers(QueryTriggerInteraction query)
		{
			return query == QueryTriggerInteraction.Collide || (query == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
		}

		/// <summary>Whether a query with this layer mask and trigger setting considers the collider.</summary>
		internal static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction query)
		{
			return (layerMask & (1 << c.owner.layer)) != 0 && (!c.isTrigger || HitsTriggers(query));
		}

		/// <summary>
		/// Every hit of a ray (zero extents), sphere cast (equal extents) or box cast (the capsule cast's shape),
		/// nearest first.
		/// </summary>
		internal static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float maxDistance, Vector3 halfExtents, int layerMask, QueryTriggerInteraction query)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-20f || maxDistance < 0f || float.IsNaN(maxDistance))
			{
				return hits;
			}

			direction = direction.normalized;
			bool ray = halfExtents == Vector3.zero;
			bool sphere = halfExtents.x == halfExtents.y && halfExtents.y == halfExtents.z;
			foreach (Collider c in Live())
			{
				if (!Accepts(c, layerMask, query))
				{
					continue;
				}

				RaycastHit hit;
				bool struck;
				if (ray)
				{
					struck = c.RayTest(new Ray(origin, direction), maxDistance, out hit);
				}
				else if (sphere)
				{
					struck = PhysicsShapes.RayShape(c, origin, direction, maxDistance, halfExtents.x, out hit);
				}
				else
				{
					struck = PhysicsShapes.BoxCast(c, origin, direction, maxDistance, halfExtents, out hit);
				}

				if (struck)
				{
					hits.Add(hit);
				}
			}

			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		internal static bool CastFirst(Vector3 origin, Vector3 direction, float maxDistance, Vector3 halfExtents, int layerMask, QueryTriggerInteraction query, out RaycastHit hit)
		{
			List<RaycastHit> hits = CastAll(origin, direction, maxDistance, halfExtents, layerMask, query);
			hit = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		// ----- Sweeps -----

		/// <summary>The live solid colliders whose bounds meet the region, except those <paramref name="ignore"/> names.</summary>
		internal static List<Obstacle> Obstacles(Bounds region, Func<Collider, bool> ignore)
		{
			List<Obstacle> found = new List<Obstacle>();
			foreach (Collider c in Live())
			{
				if (c.isTrigger || ignore(c))
				{
					continue;
				}

				Bounds b = c.WorldBounds();
				if (b.Intersects(region))
				{
					found.Add(new Obstacle { collider = c, bounds = b });
				}
			}

			return found;
		}

		/// <summary>
		/// Moves the box by <paramref name="delta"/> along one axis, stopping at the first obstacle in the way.
		/// Answers the distance moved (signed) and the obstacle that stopped it (or -1). Obstacles the box already
		/// sinks into are passed, so a box can leave them.
		/// </summary>
		internal static float SweepAxis(ref Bounds box, int axis, float delta, List<Obstacle> obstacles, out int blocker)
		{
			blocker = -1;
			if (delta == 0f)
			{
				return 0f;
			}

			int j = (axis + 1) % 3;
			int k = (axis + 2) % 3;
			Vector3 min = box.min;
			Vector3 max = box.max;
			float allowed = Math.Abs(delta);
			for (int i = 0; i < obstacles.Count; i++)
			{
				Bounds o = obstacles[i].bounds;
				Vector3 oMin = o.min;
				Vector3 oMax = o.max;
				if (min[j] >= oMax[j] - Skin || max[j] <= oMin[j] + Skin || min[k] >= oMax[k] - Skin || max[k] <= oMin[k] + Skin)
				{
					continue;
				}

				float gap = delta > 0f ? oMin[axis] - max[axis] : min[axis] - oMax[axis];
				if (gap < -Skin || gap > allowed)
				{
					continue;
				}

				if (blocker < 0 || gap < allowed)
				{
					allowed = Math.Max(gap, 0f);
					blocker = i;
				}
			}

			float moved = delta > 0f ? allowed : -allowed;
			Vector3 center = box.center;
			center[axis] += moved;
			box.center = center;
			return moved;
		}

		/// <summary>Pushes the box out of the obstacles it sinks into, each time along the shortest way out.</summary>
		internal static Vector3 Depenetrate(ref Bounds box, List<Obstacle> obstacles)
		{
			Vector3 total = Vector3.zero;
			for (int pass = 0; pass < 4; pass++)
			{
				bool pushed = false;
				foreach (Obstacle obstacle in obstacles)
				{
					Vector3 push;
					if (!Penetration(box, obstacle.bounds, out push))
					{
						continue;
					}

					box.center += push;
					total += push;
					pushed = true;
				}

				if (!pushed)
				{
					break;
				}
			}

			return total;
		}

		private static bool Penetration(Bounds box, Bounds obstacle, out Vector3 push)
		{
			push = Vector3.zero;
			float best = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float up = obstacle.max[axis] - box.min[axis];
				float down = box.max[axis] - obstacle.min[axis];
				if (up <= Skin || down <= Skin)
				{
					return false;
				}

				if (up < best)
				{
					best = up;
					push = Vector3.zero;
					push[axis] = up;
				}

				if (down < best)
				{
					best = down;
					push = Vector3.zero;
					push[axis] = -down;
				}
			}

			return true;
		}

		/// <summary>The normal of the obstacle's face that stopped a sweep along the axis.</summary>
		internal static Vector3 FaceNormal(int axis, float delta)
		{
			Vector3 normal = Vector3.zero;
			normal[axis] = delta > 0f ? -1f : 1f;
			return normal;
		}

		/// <summary>The point on the obstacle's face that stopped a sweep, nearest the box's centre.</summary>
		internal static Vector3 ContactPoint(Bounds box, Bounds obstacle, int axis, float delta)
		{
			Vector3 point = obstacle.ClosestPoint(box.center);
			point[axis] = delta > 0f ? obstacle.min[axis] : obstacle.max[axis];
			return point;
		}

		// ----- The step -----

		private static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody body in bodies.ToArray())
			{
				if (body.IsLive && !body.isKinematic)
				{
					body.Simulate(dt);
				}
			}

			UpdateContacts();
			UpdateTriggers(null);
		}

		/// <summary>The live colliders the rigidbody moves (a character controller moves only by its own Move).</summary>
		internal static List<Collider> CollidersOf(Rigidbody body, List<Collider> live)
		{
			List<Collider> own = new List<Collider>();
			foreach (Collider c in live)
			{
				if (!(c is CharacterController) && c.attachedRigidbody == body)
				{
					own.Add(c);
				}
			}

			return own;
		}

		/// <summary>Whether two colliders never meet: the same object or the same rigidbody.</summary>
		private static bool SameBody(Collider x, Collider y)
		{
			if (x.owner == y.owner)
			{
				return true;
			}

			Rigidbody bx = x.attachedRigidbody;
			return bx != null && bx == y.attachedRigidbody;
		}

		/// <summary>OnCollisionEnter/Stay/Exit for the solid colliders of non-kinematic bodies touching solid colliders.</summary>
		private static void UpdateContacts()
		{
			List<Collider> live = Live();
			Dictionary<PairKey, Vector3> current = new Dictionary<PairKey, Vector3>();
			foreach (Collider m in live)
			{
				Rigidbody body = m.attachedRigidbody;
				if (m.isTrigger || m is CharacterController || body == null || body.isKinematic)
				{
					continue;
				}

				Bounds touch = m.WorldBounds();
				touch.Expand(Skin * 4f);
				foreach (Collider c in live)
				{
					if (c == m || c.isTrigger || SameBody(m, c) || !touch.Intersects(c.WorldBounds()))
					{
						continue;
					}

					PairKey key = new PairKey(m, c);
					if (current.ContainsKey(key))
					{
						continue;
					}

					Rigidbody other = c.attachedRigidbody;
					Vector3 relative = body.impactVelocity - (other == null ? Vector3.zero : other.impactVelocity);
					current[key] = relative;
				}
			}

			List<KeyValuePair<PairKey, Vector3>> exits = new List<KeyValuePair<PairKey, Vector3>>();
			foreach (KeyValuePair<PairKey, Vector3> pair in contactPairs)
			{
				if (!current.ContainsKey(pair.Key))
				{
					exits.Add(pair);
				}
			}

			List<KeyValuePair<PairKey, Vector3>> enters = new List<KeyValuePair<PairKey, Vector3>>();
			List<KeyValuePair<PairKey, Vector3>> stays = new List<KeyValuePair<PairKey, Vector3>>();
			foreach (KeyValuePair<PairKey, Vector3> pair in current)
			{
				(contactPairs.ContainsKey(pair.Key) ? stays : enters).Add(pair);
			}

			contactPairs.Clear();
			foreach (KeyValuePair<PairKey, Vector3> pair in current)
			{
				contactPairs[pair.Key] = pair.Value;
			}

			SendCollisions("OnCollisionExit", exits);
			SendCollisions("OnCollisionEnter", enters);
			SendCollisions("OnCollisionStay", stays);
		}

		private static void SendCollisions(string message, List<KeyValuePair<PairKey, Vector3>> pairs)
		{
			foreach (KeyValuePair<PairKey, Vector3> pair in pairs)
			{
				Collider a = pair.Key.a;
				Collider b = pair.Key.b;
				if (!a.IsLive || !b.IsLive)
				{
					continue;
				}

				SendTo(a, message, new Collision(pair.Value));
				if (b.IsLive)
				{
					SendTo(b, message, new Collision(pair.Value));
				}
			}
		}

		/// <summary>
		/// OnTriggerEnter/Exit for the pairs of a mover (a controller, or a collider of a rigidbody) and a
		/// collider, one of them a trigger, whose shapes begin or stop overlapping; OnTriggerStay each step for
		/// those that stay. With <paramref name="only"/>, just that collider's pairs and no stay (after a move).
		/// </summary>
		internal static void UpdateTriggers(Collider only)
		{
			List<Collider> live = Live();
			List<Collider> movers = new List<Collider>();
			if (only != null)
			{
				if (only.IsLive)
				{
					movers.Add(only);
				}
			}
			else
			{
				foreach (Collider c in live)
				{
					if (c is CharacterController || c.attachedRigidbody != null)
					{
						movers.Add(c);
					}
				}
			}

			HashSet<PairKey> current = new HashSet<PairKey>();
			foreach (Collider m in movers)
			{
				foreach (Collider c in live)
				{
					if (c == m || !(m.isTrigger || c.isTrigger) || SameBody(m, c))
					{
						continue;
					}

					PairKey key = new PairKey(m, c);
					if (!current.Contains(key) && PhysicsShapes.Overlaps(m, c))
					{
						current.Add(key);
					}
				}
			}

			List<PairKey> exits = new List<PairKey>();
			List<PairKey> stays = new List<PairKey>();
			foreach (PairKey key in new List<PairKey>(triggerPairs.Keys))
			{
				if (only != null && !key.Involves(only))
				{
					continue;
				}

				if (current.Contains(key))
				{
					stays.Add(key);
					continue;
				}

				triggerPairs.Remove(key);
				if (key.a.IsLive && key.b.IsLive)
				{
					exits.Add(key);
				}
			}

			List<PairKey> enters = new List<PairKey>();
			foreach (PairKey key in current)
			{
				if (!triggerPairs.ContainsKey(key))
				{
					triggerPairs[key] = true;
					enters.Add(key);
				}
			}

			SendTriggers("OnTriggerExit", exits);
			SendTriggers("OnTriggerEnter", enters);
			if (only == null)
			{
				SendTriggers("OnTriggerStay", stays);
			}
		}

		private static void SendTriggers(string message, List<PairKey> pairs)
		{
			foreach (PairKey key in pairs)
			{
				if (!key.a.IsLive || !key.b.IsLive)
				{
					continue;
				}

				SendTo(key.a, message, key.b);
				if (key.b.IsLive && key.a.IsLive)
				{
					SendTo(key.b, message, key.a);
				}
			}
		}

		/// <summary>Sends a physics message to the scripts on the collider's object and on its rigidbody's object.</summary>
		private static void SendTo(Collider target, string message, object argument)
		{
			GameObject go = target.owner;
			Rigidbody body = target.attachedRigidbody;
			Send(go, message, argument);
			if (body != null && body.owner != go && !body.destroyed && body.owner != null)
			{
				Send(body.owner, message, argument);
			}
		}

		/// <summary>
		/// Sends a physics message to every script on the object, disabled ones too, as the engine does. A script
		/// that declares the message both with the argument and without gets the one with the argument.
		/// </summary>
		internal static void Send(GameObject go, string message, object argument)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null || script.destroyed)
				{
					continue;
				}

				MethodInfo method = FindWithArgument(script.GetType(), message, argument.GetType());
				if (method != null)
				{
					Messages.Invoke(script, method, argument);
				}
				else
				{
					Messages.Call(script, message, argument);
				}
			}
		}

		private static MethodInfo FindWithArgument(Type type, string name, Type argumentType)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			lock (withArgument)
			{
				MethodInfo found;
				if (withArgument.TryGetValue(key, out found))
				{
					return found;
				}

				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(flags))
					{
						ParameterInfo[] parameters = m.GetParameters();
						if (m.Name == name && !m.IsGenericMethodDefinition && parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(argumentType))
						{
							found = m;
							break;
						}
					}
				}

				withArgument[key] = found;
				return found;
			}
		}
	}
}
