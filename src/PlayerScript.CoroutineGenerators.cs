/*
 * Two coroutine state machines on PlayerScript turn the rider toward the surface they will land on
 * while airborne. CalcLanding waits three steps, then, if the player is not grounded, simulates a
 * ballistic path from the current speed and vertical velocity. It linecasts each segment against
 * LandMask to find the first surface hit. From that surface it builds a landing rotation, either
 * tilted against a wall or aligned with the ground normal, and applies it to LandAngleObj at once
 * or starts SlowTurn. SlowTurn lerps LandAngleObj toward that rotation frame by frame while
 * IsCalcLandingRunning stays set, and clears the flag at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class PlayerScript : MonoBehaviour
{
	internal sealed partial class CalcLandingGenerator : GenericGenerator<object>
	{
		internal PlayerScript owner;

		public CalcLandingGenerator(PlayerScript self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Each enumeration builds a new enumerator, so the calculation restarts from its first
		/// state every time.
		/// </summary>
		public override IEnumerator<object> GetEnumerator()
		{
			return new CalcLandingEnumerator(owner);
		}

		[Serializable]
		internal sealed class CalcLandingEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// The calculation's working values are kept in fields so they persist between MoveNext
			/// calls.
			/// </summary>
			internal Vector3 origin;

			internal Vector3 direction;

			internal Vector3 point;

			/// <summary>
			/// This is the simulated seconds per step; 75 steps cover 5.625 seconds of flight.
			/// </summary>
			internal float timeStep;

			internal float speed;

			internal float verticalSpeed;

			internal Vector3 previousPoint;

			internal Vector3 flatForward;

			internal Quaternion targetRotation;

			internal GameObject directionHelper;

			/// <summary>
			/// This becomes true once a near-vertical surface is accepted as a wall landing, and it
			/// chooses the wall branch and the shorter turn offset.
			/// </summary>
			internal bool wallLanding;

			internal Quaternion landRotation;

			internal int step;

			internal RaycastHit hit;

			internal Vector3 hitNormal;

			internal Vector3 wallNormal;

			internal float wallAngle;

			internal Vector3 cross;

			internal float tiltSign;

			internal Vector3 savedPosition;

			internal Quaternion savedRotation;

			internal Vector3 rightDelta;

			internal float clampedTurn;

			internal float turnTime;

			internal PlayerScript owner;

			public CalcLandingEnumerator(PlayerScript self_)
            {
				owner = self_;
			}

			public override bool MoveNext()
			{
                // Returning YieldDefault(n) gives control back and resumes at state n, so states
                // 0, 2 and 3 each yield once and the simulation runs on the fourth MoveNext. State
                // 1 is the finished state.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return YieldDefault(3);
                    case 3:
                        return YieldDefault(4);
                    case 4:
                        break;
                    default:
                        return YieldDefault(2);
                }

                if (!owner.Grounded)
                {
                    origin = owner.transform.position;
                    // The forward direction is flattened but not normalized, so on the first step
                    // it is shorter than 1 when the bike is pitched. After that it is replaced by
                    // the helper's unit forward.
                    direction = owner._transform.forward;
                    direction.y = 0f;
                    origin += direction * 0.3f;
                    // For the first 0.5 seconds after FlyOutOverRampTime, the start point is
                    // raised by 1 and moved back by 0.5 along the heading.
                    if (!(Time.time >= owner.FlyOutOverRampTime + 0.5f))
                    {
                        origin.y += 1f;
                        origin -= direction * 0.5f;
                    }
                    point = origin;
                    timeStep = 0.075f;
                    speed = owner.Speed;
                    verticalSpeed = owner._rigidbody.velocity.y;
                    // Only the vertical velocity is kept and spin is zeroed, so the physics body
                    // does not drift away from the simulated path.
                    owner._rigidbody.velocity = new Vector3(0f, verticalSpeed, 0f);
                    owner._rigidbody.angularVelocity = Vector3.zero;
                    previousPoint = origin;
                    flatForward = owner._transform.forward;
                    flatForward.y = 0f;
                    flatForward = flatForward.normalized;
                    targetRotation = Quaternion.LookRotation(flatForward);
                    // This temporary object is used only to turn the path direction; it is
                    // destroyed on each of the three exits below.
                    directionHelper = new GameObject();
                    directionHelper.transform.rotation = owner._transform.rotation;
                    wallLanding = false;
                    landRotation = default(Quaternion);
                    step = 0;
                    while (step < 75)
                    {
                        // Above speed 1, speed drops 0.13125 per step, and above 15 it drops a
                        // further 0.09. For example, 20 becomes 19.77875 after one step.
                        if (!(speed <= 1f))
                        {
                            speed -= timeStep * 1.75f;
                        }
                        if (!(speed <= 15f))
                        {
                            speed -= timeStep * 1.2f;
                        }
                        point += direction * speed * timeStep;
                        // The heading is eased toward the level forward rotation, so a pitched
                        // launch direction flattens out along the path.
                        directionHelper.transform.rotation = Quaternion.Lerp(directionHelper.transform.rotation, targetRotation, timeStep * PlayerScript.RetOpILuftFart);
                        direction = directionHelper.transform.forward;
                        // Velocity is updated before position, so gravity already acts on the
                        // first step's height.
                        verticalSpeed += timeStep * Physics.gravity.y;
                        point.y += timeStep * verticalSpeed;
                        // The segment from origin to the first point is never linecast; from step
                        // 1 on, each segment starts at the previous point.
                        if (step > 0)
                        {
                            hit = default(RaycastHit);
                            if (Physics.Linecast(previousPoint, point, out hit, owner.LandMask))
                            {
                                hitNormal = hit.normal;
                                // The normal's y is made non-negative and rounded to two decimals,
                                // so surfaces whose normal y is near zero count as vertical walls.
                                if (!(hitNormal.y >= 0f))
                                {
                                    hitNormal.y *= -1f;
                                }
                                hitNormal.y = (float)Math.Round((double)hitNormal.y, 2);
                                // Hits on layer 1 are treated as flat ground.
                                if (hit.transform.gameObject.layer == 1)
                                {
                                    hitNormal = Vector3.up;
                                }
                                if (hitNormal.y == 0f)
                                {
                                    owner.LandAngleObj.localEulerAngles = Vector3.zero;
                                    wallNormal = hit.normal;
                                    wallNormal.y = 0f;
                                    wallNormal = wallNormal.normalized;
                                    wallAngle = Vector3.Angle(wallNormal, owner._transform.forward);
                                    // An angle of 145 degrees or more between the wall normal and
                                    // the heading ends the coroutine with no landing rotation.
                                    if (!(wallAngle >= 145f))
                                    {
                                        wallAngle -= 90f;
                                        // After subtracting 90, angles between -15 and 15 also end
                                        // the coroutine. For example, an angle of 120 becomes 30,
                                        // which passes this check and produces a wall landing.
                                        if (wallAngle > 15f || !(wallAngle >= -15f))
                                        {
                                            // The sign of the cross product's y chooses the yaw
                                            // direction and which side the 45 degree roll leans
                                            // toward.
                                            cross = Vector3.Cross(wallNormal, owner._transform.forward);
                                            if (!(cross.y >= 0f))
                                            {
                                                wallAngle = 0f - wallAngle;
                                            }
                                            tiltSign = 1f;
                                            if (!(cross.y >= 0f))
                                            {
                                                tiltSign = -1f;
                                            }
                                            owner.LandAngleObj.Rotate(Vector3.up * (0f - wallAngle));
                                            owner.LandAngleObj.Rotate(Vector3.forward * 45f * tiltSign);
                                            landRotation = owner.LandAngleObj.rotation;
                                            // LandAngleObj's local angles serve as scratch space:
                                            // they are zeroed, rotated to read the wall rotation,
                                            // then zeroed again.
                                            owner.LandAngleObj.localEulerAngles = Vector3.zero;
                                            wallLanding = true;
                                        }
                                        else
                                        {
                                            Object.Destroy(directionHelper);
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        Object.Destroy(directionHelper);
                                        return false;
                                    }
                                }
                                if (!wallLanding)
                                {
                                    // This rotates the current orientation so that its up axis
                                    // matches the surface normal.
                                    landRotation = Quaternion.FromToRotation(owner._transform.up, hitNormal) * owner._transform.rotation;
                                    // LandAngleObj is briefly moved onto the hit with the
                                    // candidate rotation to read its right axis, then restored two
                                    // steps below.
                                    savedPosition = owner.LandAngleObj.position;
                                    savedRotation = owner.LandAngleObj.rotation;
                                    owner.LandAngleObj.position = hit.point;
                                    owner.LandAngleObj.rotation = landRotation;
                                    // This value is twice the right axis, so the check fires when
                                    // right.y is outside about plus or minus 0.15.
                                    rightDelta = owner.LandAngleObj.right - owner.LandAngleObj.right * -1f;
                                    if (rightDelta.y > 0.3f || !(rightDelta.y >= -0.3f))
                                    {
                                        // The yaw correction is -40 times rightDelta.y, clamped to
                                        // plus or minus 40 degrees. For example, right.y of 0.25
                                        // gives rightDelta.y of 0.5 and a turn of -20 degrees.
                                        clampedTurn = 40f * (0f - rightDelta.y);
                                        if (!(clampedTurn <= 40f))
                                        {
                                            clampedTurn = 40f;
                                        }
                                        if (!(clampedTurn >= -40f))
                                        {
                                            clampedTurn = -40f;
                                        }
                                        owner.LandAngleObj.Rotate(Vector3.up, clampedTurn);
                                        landRotation = owner.LandAngleObj.rotation;
                                    }
                                    owner.LandAngleObj.position = savedPosition;
                                    owner.LandAngleObj.rotation = savedRotation;
                                }
                                // The turn time is the simulated time to the hit, minus 0.4 for
                                // ground or 0.2 for walls. For example, a ground hit on step 9
                                // gives 0.75 - 0.4 = 0.35 seconds of turning.
                                turnTime = timeStep * (float)(step + 1);
                                turnTime = ((!wallLanding) ? (turnTime - 0.4f) : (turnTime - 0.2f));
                                // If 0.1 seconds or less remains, the rotation is applied at once
                                // instead of turned toward.
                                if (!(turnTime > 0.1f))
                                {
                                    owner.LandAngleObj.rotation = landRotation;
                                }
                                else
                                {
                                    // The flag is set before SlowTurn starts, because SlowTurn
                                    // runs only while it stays true.
                                    owner.IsCalcLandingRunning = true;
                                    owner.StartCoroutine(owner.SlowTurn(landRotation, turnTime));
                                }
                                // Only the first hit is used.
                                break;
                            }
                        }
                        previousPoint = point;
                        step++;
                    }
                    Object.Destroy(directionHelper);
                    // This marks the enumerator finished, so any later MoveNext returns false.
                    YieldDefault(1);
                }
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class SlowTurnGenerator : GenericGenerator<object>
	{
		internal Quaternion targetAngle;

		internal float duration;

		internal PlayerScript owner;

		public SlowTurnGenerator(Quaternion toAngle, float inTime, PlayerScript self_)
        {
			targetAngle = toAngle;
			duration = inTime;
			owner = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new SlowTurnEnumerator(targetAngle, duration, owner);
		}

		[Serializable]
		internal sealed class SlowTurnEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Quaternion startRotation;

			internal float progress;

			internal Quaternion targetAngle;

			internal float duration;

			internal PlayerScript owner;

			public SlowTurnEnumerator(Quaternion toAngle, float inTime, PlayerScript self_)
            {
				targetAngle = toAngle;
				duration = inTime;
				owner = self_;
			}

			public override bool MoveNext()
			{
                // State 0 records the start rotation, state 3 advances progress after a yielded
                // step, and state 2 retries a step paused by Stop.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return TurnStep();
                    case 3:
                        // Progress grows by frame time over duration. CalcLanding passes durations
                        // above 0.1, so, for example, 0.35 seconds takes about 21 frames at 60
                        // frames per second.
                        progress += Time.deltaTime / duration;
                        break;
                    default:
                        startRotation = owner.LandAngleObj.rotation;
                        progress = 0f;
                        break;
                }
                // The turn ends early if IsCalcLandingRunning is cleared elsewhere.
                if (progress < 1f && owner.IsCalcLandingRunning)
                {
                    if (!owner.Grounded)
                    {
                        return TurnStep();
                    }
                    // Once grounded, the gradual turn gives way to a full ground alignment and the
                    // coroutine ends.
                    owner.SuperAllignWithGround();
                }
                owner.IsCalcLandingRunning = false;
                YieldDefault(1);
				return false;
			}

			private bool TurnStep()
			{
                // While Stop is set, the step neither rotates nor advances progress; it yields and
                // retries the same step.
                if (owner.Stop)
                {
                    return YieldDefault(2);
                }
                // Each step lerps from the fixed start rotation by the accumulated progress, not
                // from the current rotation.
                owner.LandAngleObj.rotation = Quaternion.Lerp(startRotation, targetAngle, progress);
                return YieldDefault(3);
			}
		}
	}
}
