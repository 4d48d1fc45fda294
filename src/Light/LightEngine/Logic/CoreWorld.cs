/*
 * Keeps the sources and reflectors, and on each Update rebuilds the light path of every active
 * source. A ray is traced from each source, bounces off the nearest reflector, jumps through
 * reflector ports and splits off refracted rays. Update must reset reflector flags and each
 * source's segments before tracing, because TraceLight only appends points to a source's segments.
 * It also registers the rays it spawns in tempSources, which is rebuilt each Update. Power works
 * as the ray's remaining length: it shrinks by the distance travelled, by absorption and by the
 * share handed to refracted rays.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Light.LightEngine.Logic
{
	public class CoreWorld
	{
		public List<CoreSource> sources = new List<CoreSource>();
		public List<CoreReflector> reflectors = new List<CoreReflector>();

		/// <summary>
		/// Rays created during tracing, from port exits and refractions; they are traced by
		/// recursion rather than from this list.
		/// </summary>
		public List<CoreSource> tempSources = new List<CoreSource>();

		public string debug = "";

		public virtual void Clear(){
			sources.Clear();
			reflectors.Clear();
		}

		public virtual void AddSource(CoreSource source){
			sources.Add(source);
		}

		public virtual void AddReflector(CoreReflector reflector){
			reflectors.Add(reflector);
		}

		public List<CoreWorldObject> GetAllObjects(){
			List<CoreWorldObject> worldObjects = new List<CoreWorldObject>();
			worldObjects.AddRange(sources);
			worldObjects.AddRange(reflectors);
			return worldObjects;
		}

		/// <summary>
		/// The cast yields null for the other type, and List.Remove(null) just returns false, so
		/// one call handles either kind.
		/// </summary>
		public virtual void RemoveObject(CoreWorldObject obj){
			sources.Remove(obj as CoreSource);
			reflectors.Remove(obj as CoreReflector);
		}

		public virtual void Update(){
			// A fresh list each frame keeps rays spawned in earlier frames from piling up.
			tempSources = new List<CoreSource> ();
			foreach (CoreReflector reflector in reflectors){
				reflector.isReflecting = false;
				reflector.reflectedSources = new List<CoreSource> ();
			}
			foreach (CoreSource source in sources){
				source.segments = new List<LightSegment> ();
			}
			foreach (CoreSource source in sources){
				if (source.IsActive)
					TraceLight (source);
			}
			List<CoreSource> overall = new List<CoreSource> ();
			overall.AddRange (sources);
			overall.AddRange (tempSources);
		}

		/// <summary>
		/// current_reflector_id is the reflector the ray starts on, skipped so the ray is not hit
		/// again at its own start point; -1 means none.
		/// </summary>
		private void TraceLight(CoreSource source, int current_reflector_id = -1){
			Vector2 startCoordinates = source.coordinates;
			float angle = source.Angle;
			double leftPower = source.Power;
			Vector2 finalCoordinates = new Vector2 ();
			// The far end of the ray at full remaining power; e.g. start (0,0), angle 0, power 10
			// gives (10,0).
			finalCoordinates.X = (float)(startCoordinates.X + Math.Cos (angle) * leftPower);
			finalCoordinates.Y = (float)(startCoordinates.Y + Math.Sin (angle) * leftPower);

			source.ChildSources = new List<CoreSource> ();
			source.segments.Add (new LightSegment () { point = startCoordinates, RefractiveIndex = source.RefractiveIndex });

			Vector2 reflectionCoordinates = new Vector2();
			float lastAngle = angle;
			int reflectorId = -1;
			do {
				List<int> indexes = new List<int> ();
				List<Vector2> intersections = new List<Vector2> ();
				for (int i = 0; i < reflectors.Count; i++) {
					if (current_reflector_id != reflectors [i].id && reflectors [i].IsActive) {
						Vector2 itersection = Intersection.Get (reflectors [i].startCoordinates, reflectors [i].endCoordinates, startCoordinates, finalCoordinates);
						if (itersection.X != Intersection.NO_INTERSECTION) {
							indexes.Add (i);
							intersections.Add (itersection);
						}
					}
				}
				reflectorId = -1;
				float minDist = float.MaxValue;
				for (int i = 0; i < indexes.Count; i++) {
					float dist = Vector2.Distance(intersections[i], startCoordinates);
					// Keeps the closest hit that lies within the remaining power; dist > 0 drops a
					// hit exactly at the start point.
					if (dist < minDist && dist <= leftPower && dist > 0) {
						reflectorId = indexes [i];
						minDist = dist;
						reflectionCoordinates = intersections [i];
					}
				}
				if (reflectorId != -1) {
					reflectors [reflectorId].isReflecting = true;
					float x1 = reflectors[reflectorId].startCoordinates.X;
					float x2 = reflectors[reflectorId].endCoordinates.X;
					float x3 = startCoordinates.X;
					float x4 = finalCoordinates.X;
					float y1 = reflectors[reflectorId].startCoordinates.Y;
					float y2 = reflectors[reflectorId].endCoordinates.Y;
					float y3 = startCoordinates.Y;
					float y4 = finalCoordinates.Y;

					// The new direction is angle + 2·(wallAngle − rayAngle); e.g. a wall at 0 and
					// a ray at π/4 give π/4 + 2·(−π/4) = −π/4.
					lastAngle = (float)(Math.Atan2 (y2 - y1, x2 - x1) - Math.Atan2 (y4 - y3, x4 - x3));
					lastAngle = angle + lastAngle * 2;
					Vector2 newFinal = new Vector2 ();
					// newFinal uses the power before the distance is subtracted, so the next test
					// segment overshoots; the dist <= leftPower check on the next pass limits hits
					// to the power that is left.
					newFinal.X = (float)(reflectionCoordinates.X + Math.Cos (lastAngle) * leftPower);
					newFinal.Y = (float)(reflectionCoordinates.Y + Math.Sin (lastAngle) * leftPower);
					leftPower -= minDist;
					startCoordinates.X = reflectionCoordinates.X;
					startCoordinates.Y = reflectionCoordinates.Y;
					finalCoordinates.X = newFinal.X;
					finalCoordinates.Y = newFinal.Y;
					current_reflector_id = reflectors [reflectorId].id;

					reflectors [reflectorId].reflectedSources.Add (source);

					LightSegment segment = new LightSegment{ RefractiveIndex = source.RefractiveIndex, point = reflectionCoordinates };
					source.segments.Add (segment);

					// The ray leaves the linked port at the same offset from the port's midpoint
					// as the hit has from this reflector's midpoint, keeps its incoming angle and
					// takes all remaining power; e.g. midpoint (5,5), hit (6,5), port midpoint
					// (20,0) gives (21,0).
					if (reflectors [reflectorId].port != null) {
						Vector2 portWorldReflectorShift = new Vector2 ((reflectors [reflectorId].startCoordinates.X + reflectors [reflectorId].endCoordinates.X) / 2, (reflectors [reflectorId].startCoordinates.Y + reflectors [reflectorId].endCoordinates.Y) / 2);
						Vector2 portReflectorShift = new Vector2 ((reflectors [reflectorId].port.startCoordinates.X + reflectors [reflectorId].port.endCoordinates.X) / 2, (reflectors [reflectorId].port.startCoordinates.Y + reflectors [reflectorId].port.endCoordinates.Y) / 2);
						Vector2 reflectionShift = reflectionCoordinates - portWorldReflectorShift;
						CoreSource newSource = new CoreSource{ RefractiveIndex = segment.RefractiveIndex, Angle = angle, coordinates = portReflectorShift + reflectionShift, Power = leftPower };
						tempSources.Add (newSource);
						// Zero power ends this ray's loop, and no closing segment is added for it.
						leftPower = 0;

						source.ChildSources.Add (newSource);
						newSource.ParentSource = source;
						TraceLight (newSource, reflectors [reflectorId].port.id);
					}

					// e.g. absorption 0.25 turns a power of 8 into 6.
					leftPower *= 1f - reflectors [reflectorId].absorption;

					// A nonzero opacity lets part of the power pass through the reflector as a
					// refracted ray. The new index is the outbound one if the ray is in the
					// inbound medium, and the inbound one otherwise.
					if (reflectors [reflectorId].opacity != 0) {
						debug = "";
						float N1 = 1;
						float n = segment.RefractiveIndex;
						if (segment.RefractiveIndex == reflectors [reflectorId].InboundRefractiveIndex) {
							N1 = reflectors [reflectorId].OutboundRefractiveIndex;
						} else {
							N1 = reflectors [reflectorId].InboundRefractiveIndex;
						}
						segment.RefractiveIndex = N1;

						double refractAngle = 0;

						if (n == N1) {
							refractAngle = angle;
						} else {
							// Takes the turn between reflected and incoming direction, wrapped
							// into [−π, π] and turned into π − delta, and uses half of it as the
							// incidence angle in sin θ2 = n·sin θ1 / N1; e.g. a turn of π/2 with n
							// 1 and N1 1.5 gives asin(0.707/1.5) ≈ 0.491.
							double deltaAngle = lastAngle - angle;
							var N = Math.Round (deltaAngle / (Math.PI * 2));
							deltaAngle = deltaAngle - Math.PI * 2 * N;
							deltaAngle = (1 - deltaAngle / Math.PI) * Math.PI;
							refractAngle = Math.Asin (n * Math.Sin (deltaAngle / 2) / N1);
							// A quadrant test on the raw incoming angle that picks which side the
							// refracted ray bends to.
							var input = angle > Math.PI / 2 && angle <= Math.PI || angle > Math.PI * 1.5 && angle <= Math.PI * 2;
							if (N1 > n) {
								if (input)
									refractAngle = angle - refractAngle;
								else
									refractAngle = angle + refractAngle;
							} else {
								if (input)
									refractAngle = angle + refractAngle;
								else
									refractAngle = angle - refractAngle;
							}
						}	

						// When N1 > n the arcsine is NaN and is replaced by double.MaxValue, so
						// the deviation test always passes. A NaN refractAngle fails the
						// comparison, so no ray is spawned.
						var fullAngle = Math.Asin(N1 / n);
						if (double.IsNaN (fullAngle)) {
							fullAngle = double.MaxValue;
						}

						if (Math.Abs(refractAngle - angle) <= fullAngle) {		
							// e.g. opacity 0.5 with power 6 gives the refracted ray 3 and leaves 3
							// here.
							var opactityPower = reflectors [reflectorId].opacity * leftPower;
							CoreSource newSource = new CoreSource{ RefractiveIndex = segment.RefractiveIndex, Angle = (float)refractAngle, coordinates = reflectionCoordinates, Power = opactityPower };
							tempSources.Add (newSource);
							leftPower -= opactityPower;

							TraceLight (newSource, current_reflector_id);
						}
					}
					angle = lastAngle;
				}
			} while (reflectorId != -1 && leftPower > 0);
			// Adds the end point of the last straight leg, using the remaining power along the
			// last direction.
			if (leftPower != 0) {
				source.segments.Add (new LightSegment{ point = new Vector2 ((float)(startCoordinates.X + Math.Cos (lastAngle) * leftPower), (float)(startCoordinates.Y + Math.Sin (lastAngle) * leftPower)) });
			}
		}
	}
}
