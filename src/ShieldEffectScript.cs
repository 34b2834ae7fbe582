/*
 * Spawns an animated hit effect as a child of this object, either when a "Projectile"-tagged
 * object collides with it or when a caller reports a raycast hit point. A sphere prefab is centred
 * on this object and turned to face the hit. A plane prefab is placed at the hit and copies this
 * object's rotation. Either prefab's child "Effect" receives this component's colours, texture,
 * frame rate, frame grid and destroy flag through AnimateEffectScript.
 */
using UnityEngine;

public class ShieldEffectScript : MonoBehaviour
{
		public enum ShapeOptions
		{
				SphereShape,
				PlaneShape
		}

		public enum PhysOptions
		{
				ReflectProjectile,
				AbsorbProjectile
		}

		public Texture AnimatedTexture;
		public ShapeOptions ShapeOption;
		public PhysOptions PhysOption = PhysOptions.AbsorbProjectile;
		public Color StartColor;
		public Color EndColor;
		public float FramesPerSecond;
		/// <summary>
		/// Copied unchanged into the effect's _uvTieX and _uvTieY respectively.
		/// </summary>
		public int XFrames, YFrames;
		public bool DestroyOnComplete = true;

		public GameObject GenericEffect_Sphere;
		public GameObject GenericEffect_Plane;

		//Show effect on GameObject
		public void ShowEffect (GameObject Target, ShapeOptions input_ShapeOptions)
		{
				if (input_ShapeOptions == ShapeOptions.SphereShape)
				{
						// Direction from this object's centre toward the target, so the sphere's
						// forward axis points at the hit.
						Vector3 D = Target.transform.position - transform.position;
						Quaternion R = Quaternion.LookRotation (D);
						GameObject G = Instantiate (GenericEffect_Sphere, gameObject.transform.position, R) as GameObject;
						// Set before parenting, and assigning parent keeps the world transform, so
						// the world scale ends at 1.01 times this object's, e.g. 2 becomes 2.02.
						G.transform.localScale = gameObject.transform.lossyScale * 1.01f;
						G.transform.parent = gameObject.transform;
						// The prefab needs a direct child named "Effect" carrying
						// AnimateEffectScript, or the assignments below fail.
						AnimateEffectScript E = G.transform.FindChild ("Effect").gameObject.GetComponent<AnimateEffectScript> ();
						E.StartColor = StartColor;
						E.EndColor = EndColor;
                        E.AnimatedTexture = AnimatedTexture;
						E._fps = (int)FramesPerSecond;
						E._uvTieX = XFrames;
						E._uvTieY = YFrames;
						E.DestroyOnComplete = DestroyOnComplete;
						// Names starting with "Particle" (IndexOf returns 0) get a random roll of
						// 0 to 360 degrees about the facing axis, keeping the look direction.
						if (AnimatedTexture.name.IndexOf ("Particle") == 0)
								G.transform.rotation = Quaternion.Euler (G.transform.rotation.eulerAngles.x, G.transform.rotation.eulerAngles.y, Random.Range (0f, 360f));
		} else
		{
						// Unlike the sphere, the plane spawns at the target itself and does not
						// face it.
						GameObject G = Instantiate (GenericEffect_Plane, Target.transform.position, gameObject.transform.rotation) as GameObject;
						G.transform.localScale = gameObject.transform.lossyScale * 1.01f;
						G.transform.parent = gameObject.transform;
						AnimateEffectScript E = G.transform.FindChild ("Effect").gameObject.GetComponent<AnimateEffectScript> ();
						E.StartColor = StartColor;
						E.EndColor = EndColor;
                        E.AnimatedTexture = AnimatedTexture;
						E._fps = (int)FramesPerSecond;
						E._uvTieX = XFrames;
						E._uvTieY = YFrames;
						E.DestroyOnComplete = DestroyOnComplete;
						// Set after parenting, so this spins the plane 0 to 180 degrees about its
						// local Y relative to this object.
						if (E.AnimatedTexture.name.IndexOf ("Particle") == 0)
								G.transform.localRotation = Quaternion.Euler (0, Random.Range (0f, 180f), 0f);
				}
		}

		//Show effect on Vector3 point
		public void ShowEffect (Vector3 Target, ShapeOptions input_ShapeOptions)
		{
				if (input_ShapeOptions == ShapeOptions.SphereShape)
				{
						Vector3 D = Target - transform.position;
						Quaternion R = Quaternion.LookRotation (D);
						GameObject G = Instantiate (GenericEffect_Sphere, gameObject.transform.position, R) as GameObject;
						G.transform.localScale = gameObject.transform.lossyScale * 1.01f;
						G.transform.parent = gameObject.transform;
						AnimateEffectScript E = G.transform.FindChild ("Effect").gameObject.GetComponent<AnimateEffectScript> ();
						E.StartColor = StartColor;
						E.EndColor = EndColor;
                        E.AnimatedTexture = AnimatedTexture;
						E._fps = (int)FramesPerSecond;
						E._uvTieX = XFrames;
						E._uvTieY = YFrames;
						E.DestroyOnComplete = DestroyOnComplete;
						if (AnimatedTexture.name.IndexOf ("Particle") == 0)
								G.transform.rotation = Quaternion.Euler (G.transform.rotation.eulerAngles.x, G.transform.rotation.eulerAngles.y, Random.Range (0f, 360f));
		} else
		{
						GameObject G = Instantiate (GenericEffect_Plane, Target, gameObject.transform.rotation) as GameObject;
						G.transform.localScale = gameObject.transform.lossyScale * 1.01f;
						G.transform.parent = gameObject.transform;
						AnimateEffectScript E = G.transform.FindChild ("Effect").gameObject.GetComponent<AnimateEffectScript> ();
						E.StartColor = StartColor;
						E.EndColor = EndColor;
                        E.AnimatedTexture = AnimatedTexture;
						E._fps = (int)FramesPerSecond;
						E._uvTieX = XFrames;
						E._uvTieY = YFrames;
						E.DestroyOnComplete = DestroyOnComplete;
						if (E.AnimatedTexture.name.IndexOf ("Particle") == 0)
								G.transform.localRotation = Quaternion.Euler (0, Random.Range (0f, 180f), 0f);
				}
		}
	
	/// <summary>
	/// Uses the inspector-chosen ShapeOption, with the hit point as target.
	/// </summary>
	public void HitbyRayCast(Vector3 Pos)
	{
		ShowEffect(Pos,ShapeOption);
	}

		//Show effect when an object comes into collider
		void OnCollisionEnter (Collision C)
		{
				// A MissingComponentException raised here is swallowed, so that collision shows no
				// effect and destroys nothing.
				try
				{
						// Skips projectiles whose OwnerScript.Owner is this object's parent; this
						// object must have a parent.
						if (C.gameObject.tag == "Projectile" && C.gameObject.GetComponent<OwnerScript> ().Owner != transform.parent.gameObject)
						{
								ShowEffect (C.gameObject, ShapeOption);
								// Only AbsorbProjectile destroys the projectile; ReflectProjectile
								// leaves it alive after the effect.
								if (PhysOption != PhysOptions.ReflectProjectile)
										Destroy (C.gameObject);
						}
			} catch (MissingComponentException) { }
				
		}
}
