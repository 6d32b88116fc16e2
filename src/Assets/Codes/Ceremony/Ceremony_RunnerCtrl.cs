/*
 * Animates one runner sprite and the cup it carries, frame by frame. Nothing moves until
 * ResetStatus is called with a runner index: it records the index and loads that character's
 * frames into Chr. Until then Update stays idle, because ruid is still -1. Each Update first steps
 * a per-character timer state machine held in rua, which chooses the runner's frame, its flip and
 * its vertical motion. It then places the cup relative to the runner for the same character and
 * phase, and finally writes positions, sprites, flips and draw order into the two SpriteRenderers.
 * Game_RunnerBorn.ruchara picks the character, Ceremony_ButtonCtrl.frank scales many timer
 * lengths, and Ceremony_ButtonCtrl.fperf selects the second half of cupChr.
 */
using UnityEngine;

public class Ceremony_RunnerCtrl : MonoBehaviour
{
	/// <summary>
	/// -1 means no runner is assigned; Update does nothing until ResetStatus stores a non-negative
	/// index into Game_RunnerBorn.ruchara and Ceremony_ButtonCtrl.frank.
	/// </summary>
	private int ruid = -1;
	/// <summary>
	/// Runner position and velocity share units with the cup offsets below; they are multiplied by
	/// 0.01 only when written to localPosition.
	/// </summary>
	private float rux = 0f;
	private float ruy = 0f;
	private float ruvx = 0f;
	private float ruvy = 0f;
	/// <summary>
	/// rua[0] is the current animation phase, rua[1] counts down the frames left in that phase, and
	/// rua[2] is a free-running counter for characters whose cup spins.
	/// </summary>
	private int[] rua = new int[3];
	/// <summary>
	/// Index into Chr for the runner's current frame, with ru_anifx mirroring it horizontally.
	/// </summary>
	private int ru_anic = 0;
	private bool ru_anifx = false;
	/// <summary>
	/// Cup position, cup frame (0..2 before the fperf offset), flips, and cu_bf, which when true
	/// draws the cup behind the runner.
	/// </summary>
	private float cux = 0f;
	private float cuy = 0f;
	private int cu_anic = 0;
	private bool cu_anifx = false;
	private bool cu_anify = false;
	private bool cu_bf = false;

	/// <summary>
	/// Needs at least six sprites: indices 0..2 are used normally and 3..5 when
	/// Ceremony_ButtonCtrl.fperf is set.
	/// </summary>
	public Sprite[] cupChr;
	/// <summary>
	/// Filled by ResetStatus; four slots cover the largest frame count, which character 30 uses.
	/// </summary>
	private Sprite[] Chr = new Sprite[4];
	private SpriteRenderer ruSR;
	private Transform ruTR;
	private SpriteRenderer cuSR;
	private Transform cuTR;

	/// <summary>
	/// Finds a sibling named Cup under the same parent, so this object must have a parent with such
	/// a child.
	/// </summary>
	void Start()
	{
		ruSR = gameObject.GetComponent<SpriteRenderer>();
		ruTR = gameObject.transform;
		cuSR = transform.parent.Find("Cup").GetComponent<SpriteRenderer>();
		cuTR = cuSR.transform;
		rux = 0f;
		ruy = 0f;
		ruvx = 0f;
		ruvy = 0f;
		ru_anic = 0;
		ru_anifx = false;
		// rua[1] starts at a random 2..10 frames and rua[2] at 0..5, which offsets the first phase
		// change and the cup spin from one runner to the next.
		rua = new int[] { 0, Random.Range(2, 11), Random.Range(0, 6) };
		cux = 0f;
		// The cup starts at -20 until the first active Update places it.
		cuy = -20f;
		cu_anic = 0;
		cu_anifx = false;
		cu_anify = false;
		cu_bf = false;
	}

	/// <summary>
	/// Runs once per frame, so every timer and velocity here is counted in frames rather than
	/// seconds.
	/// </summary>
	void Update()
	{
		if (ruid >= 0)
		{
			// Set runner animation

			switch (Game_RunnerBorn.ruchara[ruid])
			{
				// Four steps of equal length, frank * 2 + 8 frames each (12 for frank 2). ru_anic
				// is rua[0] % 2 and the flip is set when rua[0] / 2 is 1, so the steps show frame
				// 0, frame 1, then both again mirrored.
				case 8: case 27: case 33:
					rua[1]--;
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 4;
						rua[1] = Ceremony_ButtonCtrl.frank[ruid] * 2 + 8;
					}
					ru_anic = rua[0] % 2;
					ru_anifx = (rua[0] / 2) == 1;
					break;
				// Two frames alternate, each held frank * 2 + 12 frames; frank 0 gives 12 and
				// frank 3 gives 18.
				case 9: case 14: case 18: case 28: case 31: case 39: case 40: case 42: case 43:
					rua[1]--;
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 2;
						rua[1] = Ceremony_ButtonCtrl.frank[ruid] * 2 + 12;
					}
					ru_anic = rua[0];
					ru_anifx = false;
					break;
				// The length is picked for the phase just entered, so frame 0 is held longer than
				// frame 1; frank 1 gives 20 frames on frame 0 and 10 on frame 1.
				case 15: case 16: case 19: case 23: case 24: case 34: case 35: case 38: case 41:
					rua[1]--;
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 2;
						switch (rua[0])
						{
							case 0:
								rua[1] = Ceremony_ButtonCtrl.frank[ruid] * 4 + 16;
								break;
							case 1:
								rua[1] = Ceremony_ButtonCtrl.frank[ruid] * 2 + 8;
								break;
						}
					}
					ru_anic = rua[0];
					ru_anifx = false;
					break;
				// Same two-frame loop as the group above but with an 8-frame base; frank 1 holds
				// each frame for 10 frames.
				case 29: case 36:
					rua[1]--;
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 2;
						rua[1] = Ceremony_ButtonCtrl.frank[ruid] * 2 + 8;
					}
					ru_anic = rua[0];
					ru_anifx = false;
					break;
				// Three phases show frames 0, 1 and 2, lasting 32, 8 and 32 frames. The very first
				// phase lasts only the random count from Start.
				case 17:
					rua[1]--;
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 3;
						switch (rua[0])
						{
							case 0: case 2:
								rua[1] = 32;
								break;
							case 1:
								rua[1] = 8;
								break;
						}
					}
					ru_anic = rua[0];
					ru_anifx = false;
					break;
				// A hop on the spot. While ruy is above 0, gravity of 1/16 per frame pulls ruvy
				// down; on the ground ruvy is held at 0.
				case 20:
					rua[1]--;
					if (ruy <= 0f)
					{
						ruvy = 0f;
					}
					else
					{
						ruvy -= 1f / 16f;
					}
					// Every 30 frames the phase advances, and odd phases launch with 15/16.
					// Because the launch is set after the gravity step, its first frame is not
					// reduced. Traced through, ruy peaks at 7.5 and returns to exactly 0 on the
					// frame the 30-frame phase ends, since sixteenths are exact in floating point.
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 4;
						rua[1] = 30;
						if (rua[0] % 2 == 1)
						{
							ruvy = 15f / 16f;
						}
					}
					// Phases 0 and 2 face opposite ways. As rua[1] counts 30..21, 20..11 and
					// 10..1, phase 1 plays frame 1, frame 2, then mirrored frame 1; phase 3 plays
					// that turn in reverse.
					switch (rua[0])
					{
						case 0:
							ru_anic = 0;
							ru_anifx = false;
							break;
						case 1:
							switch ((rua[1] - 1) / 10)
							{
								case 2:
									ru_anic = 1;
									ru_anifx = false;
									break;
								case 1:
									ru_anic = 2;
									ru_anifx = false;
									break;
								case 0:
									ru_anic = 1;
									ru_anifx = true;
									break;
							}
							break;
						case 2:
							ru_anic = 0;
							ru_anifx = true;
							break;
						case 3:
							switch ((rua[1] - 1) / 10)
							{
								case 0:
									ru_anic = 1;
									ru_anifx = false;
									break;
								case 1:
									ru_anic = 2;
									ru_anifx = false;
									break;
								case 2:
									ru_anic = 1;
									ru_anifx = true;
									break;
							}
							break;
					}
					break;
				// Short 16-frame pauses in phases 0 and 2 alternate with 80-frame phases 1 and 3
				// that loop a four-step sequence.
				case 30:
					rua[1]--;
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 4;
						switch (rua[0])
						{
							case 0: case 2:
								rua[1] = 16;
								break;
							case 1: case 3:
								rua[1] = 80;
								break;
						}
					}
					switch (rua[0])
					{
						case 0: case 2:
							ru_anic = 0;
							ru_anifx = false;
							break;
						case 1:
							// ((rua[1] - 1) / 4) % 4 steps through 3, 2, 1, 0, changing every 4
							// frames as rua[1] counts down from 80. The 80-frame phase therefore
							// plays the 16-frame cycle five times; phase 3 maps the same indices
							// in the opposite order.
							switch (((rua[1] - 1) / 4) % 4)
							{
								case 3:
									ru_anic = 1;
									ru_anifx = false;
									break;
								case 2:
									ru_anic = 2;
									ru_anifx = false;
									break;
								case 1:
									ru_anic = 3;
									ru_anifx = true;
									break;
								case 0:
									ru_anic = 2;
									ru_anifx = true;
									break;
							}
							break;
						case 3:
							switch (((rua[1] - 1) / 4) % 4)
							{
								case 0:
									ru_anic = 1;
									ru_anifx = true;
									break;
								case 1:
									ru_anic = 2;
									ru_anifx = false;
									break;
								case 2:
									ru_anic = 3;
									ru_anifx = false;
									break;
								case 3:
									ru_anic = 2;
									ru_anifx = true;
									break;
							}
							break;
					}
					break;
				// Two frames alternate at a fixed 25 frames each, independent of frank.
				case 44:
					rua[1]--;
					if (rua[1] <= 0)
					{
						rua[0] = (rua[0] + 1) % 2;
						rua[1] = 25;
					}
					ru_anic = rua[0];
					ru_anifx = false;
					break;
				// Every other character hops. Phase 0 waits on the ground for rua[1] frames, then
				// launches with ruvy = n * 3/16, where n = (2 - frank) * 3 + 15. Phase 1 applies
				// 3/16 gravity until ruy is back at or below 0, then waits 10 frames. For frank 0,
				// n = 21 and ruvy = 3.9375; for frank 2, n = 15 and ruvy = 2.8125.
				default:
					switch (rua[0])
					{
						case 0:
							rua[1]--;
							if (rua[1] <= 0)
							{
								ruvy = (((2 - Ceremony_ButtonCtrl.frank[ruid]) * 3 + 15) * (3f / 16f));
								rua[0] = 1;
								rua[1] = 0;
							}
							break;
						case 1:
							// The ground test reads ruy from before this frame's move, and the
							// launch frame has already lifted ruy. With sixteenths being exact,
							// the hop lands on exactly 0 after 2n airborne frames (42 for frank
							// 0), and the next frame zeroes ruvy and restarts the wait.
							ruvy -= (3f / 16f);
							if (ruy <= 0f)
							{
								ruvy = 0f;
								rua[0] = 0;
								rua[1] = 10;
							}
							break;
					}
					ru_anic = rua[0];
					ru_anifx = false;
					break;
			}
			// Applied after the animation step, so a launch or landing set this frame moves the
			// runner in the same frame.
			rux += ruvx;
			ruy += ruvy;


			// Set cup animation

			switch (Game_RunnerBorn.ruchara[ruid])
			{
				case 0:
					switch (rua[0])
					{
						case 0:
							cux = rux - 14f;
							cuy = ruy + 20f;
							cu_anic = 1;
							cu_anifx = true;
							cu_anify = false;
							break;
						case 1:
							cux = rux - 22f;
							cuy = ruy + 48f;
							cu_anic = 1;
							cu_anifx = true;
							cu_anify = false;
							break;
					}
					cu_bf = false;
					break;
				case 1:
					switch (rua[0])
					{
						case 0:
							cux = rux + 14f;
							cuy = ruy + 20f;
							cu_anic = 1;
							cu_anifx = false;
							cu_anify = false;
							break;
						case 1:
							cux = rux + 10f;
							cuy = ruy + 32f;
							cu_anic = 1;
							cu_anifx = false;
							cu_anify = false;
							break;
					}
					cu_bf = false;
					break;
				case 2:
					switch (rua[0])
				{
					case 0:
						cux = rux + 14f;
						cuy = ruy + 22f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 16f;
						cuy = ruy + 42f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 3:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 14f;
						cuy = ruy + 28f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 4:
					switch (rua[0])
				{
					case 0:
						cux = rux + 14f;
						cuy = ruy + 22f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 18f;
						cuy = ruy + 54f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = true;
						break;
				}
					cu_bf = false;
					break;
				case 5:
					switch (rua[0])
				{
					case 0:
						cux = rux + 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 20f;
						cuy = ruy + 24f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 6:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 22f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 4f;
						cuy = ruy + 30f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 7:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 18f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 22f;
						cuy = ruy + 42f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				// rua[0] runs 0..3 for this character. Steps 1 and 3 get their own offsets, while
				// steps 0 and 2 share the default branch.
				case 8:
					switch (rua[0])
				{
					case 1:
						cux = rux - 14f;
						cuy = ruy + 34f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 3:
						cux = rux - 14f;
						cuy = ruy + 22f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					default:
						cux = rux - 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 9:
					switch (rua[0])
				{
					case 0:
						cux = rux - 8f;
						cuy = ruy + 24f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 8f;
						cuy = ruy + 26f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 10:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 26f;
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 14f;
						cuy = ruy + 22f;
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 11:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 18f;
						cuy = ruy + 38f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 12:
					switch (rua[0])
				{
					case 0:
						cux = rux + 14f;
						cuy = ruy + 18f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 4f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 13:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 20f;
						cuy = ruy + 24f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 14:
					cux = rux - 4f;
					cuy = ruy + 22f;
					cu_anic = 1;
					cu_anifx = false;
					cu_anify = true;
					cu_bf = false;
					break;
				// The position follows the phase, but the frame and flips come from rua[2]. It
				// wraps every 32 frames and changes step every 4, cycling through eight
				// combinations of the three cup frames and two flips.
				case 15:
					switch (rua[0])
				{
					case 0:
						cux = rux + 20f;
						cuy = ruy + 40f;
						break;
					case 1:
						cux = rux + 22f;
						cuy = ruy + 38f;
						break;
				}
					rua[2] = (rua[2] + 1) % 32;
					switch (rua[2] / 4)
				{
					case 0:
						cu_anic = 0;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 2:
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 3:
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 4:
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 5:
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = true;
						break;
					case 6:
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = true;
						break;
					case 7:
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = true;
						break;
				}
					cu_bf = false;
					break;
				// cu_bf is true in both phases, so this character's cup is always drawn behind the
				// runner.
				case 16:
					switch (rua[0])
				{
					case 0:
						cux = rux + 24f;
						cuy = ruy + 26f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 24f;
						cuy = ruy + 24f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = true;
					break;
				case 17:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 26f;
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 14f;
						cuy = ruy + 38f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 2:
						cux = rux - 14f;
						cuy = ruy + 24f;
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 18:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 18f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 18f;
						cuy = ruy + 30f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 19:
					cux = rux - 12f;
					cuy = ruy + 20f;
					cu_anic = 1;
					cu_anifx = true;
					cu_anify = false;
					cu_bf = false;
					break;
				// Ground phases set rua[2] to -1, so the first airborne frame increments it to 0
				// and the spin starts from its first step.
				case 20:
					switch (rua[0])
				{
					case 0:
						rua[2] = -1;
						cux = rux + 14f;
						cuy = ruy + 30f;
						cu_anic = 0;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + (rua[1] - 16) / 10;
						// The cup's height is the runner's height scaled by 7.5, so when the
						// runner peaks at 7.5 the cup is at 86.25.
						cuy = ruy * 7.5f + 30f;
						// A 16-frame spin at two frames per step; phase 3 below runs the same
						// eight steps in reverse order.
						rua[2] = (rua[2] + 1) % 16;
						switch (rua[2] / 2)
					{
						case 0:
							cu_anic = 0;
							cu_anifx = false;
							cu_anify = false;
							break;
						case 1:
							cu_anic = 1;
							cu_anifx = false;
							cu_anify = false;
							break;
						case 2:
							cu_anic = 2;
							cu_anifx = false;
							cu_anify = false;
							break;
						case 3:
							cu_anic = 1;
							cu_anifx = true;
							cu_anify = false;
							break;
						case 4:
							cu_anic = 0;
							cu_anifx = true;
							cu_anify = false;
							break;
						case 5:
							cu_anic = 1;
							cu_anifx = true;
							cu_anify = true;
							break;
						case 6:
							cu_anic = 2;
							cu_anifx = false;
							cu_anify = true;
							break;
						case 7:
							cu_anic = 1;
							cu_anifx = false;
							cu_anify = true;
							break;
					}
						break;
					case 2:
						rua[2] = -1;
						cux = rux - 14f;
						cuy = ruy + 30f;
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 3:
						cux = rux - (rua[1] - 16) / 10;
						cuy = ruy * 7.5f + 30f;
						rua[2] = (rua[2] + 1) % 16;
						switch (rua[2] / 2)
					{
						case 7:
							cu_anic = 0;
							cu_anifx = false;
							cu_anify = false;
							break;
						case 6:
							cu_anic = 1;
							cu_anifx = false;
							cu_anify = false;
							break;
						case 5:
							cu_anic = 2;
							cu_anifx = false;
							cu_anify = false;
							break;
						case 4:
							cu_anic = 1;
							cu_anifx = true;
							cu_anify = false;
							break;
						case 3:
							cu_anic = 0;
							cu_anifx = true;
							cu_anify = false;
							break;
						case 2:
							cu_anic = 1;
							cu_anifx = true;
							cu_anify = true;
							break;
						case 1:
							cu_anic = 2;
							cu_anifx = false;
							cu_anify = true;
							break;
						case 0:
							cu_anic = 1;
							cu_anifx = false;
							cu_anify = true;
							break;
					}
						break;
				}
					cu_bf = false;
					break;
				case 21:
					switch (rua[0])
				{
					case 0:
						cux = rux + 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 10f;
						cuy = ruy + 28f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 22:
					switch (rua[0])
				{
					case 0:
						cux = rux + 14f;
						cuy = ruy + 22f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = true;
						break;
					case 1:
						cux = rux - 14f;
						cuy = ruy + 38f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = true;
						break;
				}
					cu_bf = false;
					break;
				case 23:
					switch (rua[0])
				{
					case 0:
						cux = rux + 20f;
						cuy = ruy + 40f;
						break;
					case 1:
						cux = rux + 22f;
						cuy = ruy + 38f;
						break;
				}
					rua[2] = (rua[2] + 1) % 32;
					switch (rua[2] / 4)
				{
					case 0:
						cu_anic = 0;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 2:
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 3:
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 4:
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 5:
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = true;
						break;
					case 6:
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = true;
						break;
					case 7:
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = true;
						break;
				}
					cu_bf = false;
					break;
				// As with character 16, cu_bf stays true, but the cup sits on the other side at
				// -24.
				case 24:
					switch (rua[0])
				{
					case 0:
						cux = rux - 24f;
						cuy = ruy + 26f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 24f;
						cuy = ruy + 24f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = true;
					break;
				case 25:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 22f;
						cuy = ruy + 48f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 26:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 10f;
						cuy = ruy + 28f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 27:
					switch (rua[0])
				{
					case 1:
						cux = rux - 20f;
						cuy = ruy + 26f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 3:
						cux = rux - 8f;
						cuy = ruy + 26f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					default:
						cux = rux - 14f;
						cuy = ruy + 22f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 28:
					switch (rua[0])
				{
					case 0:
						cux = rux - 16f;
						cuy = ruy + 16f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = true;
						break;
					case 1:
						cux = rux - 16f;
						cuy = ruy + 16f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = true;
						break;
				}
					cu_bf = false;
					break;
				case 29:
					cux = rux - 14f;
					cuy = ruy + 34f;
					cu_anic = 0;
					cu_anifx = true;
					cu_anify = true;
					cu_bf = false;
					break;
				// In phases 1 and 3 the cup steps through x offsets +24, 0, -24 and 0 in time with
				// the runner frames. cu_bf puts it behind the runner on the -24 step and the 0
				// step after it, so it appears to circle the runner. Phase 3 visits the steps in
				// reverse order.
				case 30:
					switch (rua[0])
				{
					case 0: case 2:
						cux = rux + 14f;
						cuy = ruy + 16f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						cu_bf = false;
						break;
					case 1:
						switch (((rua[1] - 1) / 4) % 4)
					{
						case 3:
							cux = rux + 24f;
							cuy = ruy + 30f;
							cu_bf = false;
							break;
						case 2:
							cux = rux + 0f;
							cuy = ruy + 30f;
							cu_bf = false;
							break;
						case 1:
							cux = rux - 24f;
							cuy = ruy + 30f;
							cu_bf = true;
							break;
						case 0:
							cux = rux + 0f;
							cuy = ruy + 30f;
							cu_bf = true;
							break;
					}
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 3:
						switch (((rua[1] - 1) / 4) % 4)
					{
						case 0:
							cux = rux + 24f;
							cuy = ruy + 30f;
							cu_bf = false;
							break;
						case 1:
							cux = rux + 0f;
							cuy = ruy + 30f;
							cu_bf = false;
							break;
						case 2:
							cux = rux - 24f;
							cuy = ruy + 30f;
							cu_bf = true;
							break;
						case 3:
							cux = rux + 0f;
							cuy = ruy + 30f;
							cu_bf = true;
							break;
					}
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					break;
				case 31:
					cux = rux + 14f;
					cuy = ruy + 20f;
					cu_anic = 1;
					cu_anifx = false;
					cu_anify = false;
					cu_bf = false;
					break;
				case 32:
					switch (rua[0])
				{
					case 0:
						cux = rux + 14f;
						cuy = ruy + 22f;
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 26f;
						cuy = ruy + 48f;
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 33:
					switch (rua[0])
				{
					case 1:
						cux = rux - 18f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 3:
						cux = rux - 10f;
						cuy = ruy + 20f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					default:
						cux = rux - 14f;
						cuy = ruy + 18f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 34:
					cux = rux - 14f;
					cuy = ruy + 32f;
					cu_anic = 1;
					cu_anifx = true;
					cu_anify = false;
					cu_bf = false;
					break;
				case 35:
					switch (rua[0])
				{
					case 0:
						cux = rux - 10f;
						cuy = ruy + 36f;
						break;
					case 1:
						cux = rux - 10f;
						cuy = ruy + 38f;
						break;
				}
					// Wraps every 48 frames and changes step every 6. It runs the same eight
					// combinations as characters 15 and 23, but in reverse order, so the spin is
					// slower and turns the other way.
					rua[2] = (rua[2] + 1) % 48;
					switch (rua[2] / 6)
				{
					case 7:
						cu_anic = 0;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 6:
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 5:
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 4:
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 3:
						cu_anic = 0;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 2:
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = true;
						break;
					case 1:
						cu_anic = 2;
						cu_anifx = false;
						cu_anify = true;
						break;
					case 0:
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = true;
						break;
				}
					cu_bf = false;
					break;
				case 36:
					cux = rux - 16f;
					cuy = ruy + 18f;
					cu_anic = 1;
					cu_anifx = false;
					cu_anify = true;
					cu_bf = false;
					break;
				case 37:
					cux = rux - 14f;
					cuy = ruy + 18f;
					cu_anic = 0;
					cu_anifx = true;
					cu_anify = false;
					cu_bf = false;
					break;
				case 38:
					cux = rux + 18f;
					cuy = ruy + 38f;
					cu_anic = 0;
					cu_anifx = false;
					cu_anify = false;
					cu_bf = false;
					break;
				case 39:
					cux = rux - 14f;
					cuy = ruy + 32f;
					cu_anic = 1;
					cu_anifx = true;
					cu_anify = false;
					cu_bf = false;
					break;
				case 40:
					switch (rua[0])
				{
					case 0:
						cux = rux + 22f;
						cuy = ruy + 50f;
						cu_anic = 0;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 24f;
						cuy = ruy + 56f;
						cu_anic = 0;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 41:
					switch (rua[0])
				{
					case 0:
						cux = rux + 12f;
						cuy = ruy + 28f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
					case 1:
						cux = rux + 12f;
						cuy = ruy + 26f;
						cu_anic = 1;
						cu_anifx = false;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
				case 42:
					cux = rux + 14f;
					cuy = ruy + 20f;
					cu_anic = 1;
					cu_anifx = true;
					cu_anify = true;
					cu_bf = false;
					break;
				case 43:
					cux = rux + 14f;
					cuy = ruy + 30f;
					cu_anic = 1;
					cu_anifx = false;
					cu_anify = false;
					cu_bf = false;
					break;
				case 44:
					cux = rux - 22f;
					cuy = ruy + 6f;
					cu_anic = 2;
					cu_anifx = false;
					cu_anify = false;
					cu_bf = false;
					break;
				case 45:
					switch (rua[0])
				{
					case 0:
						cux = rux - 14f;
						cuy = ruy + 22f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
					case 1:
						cux = rux - 16f;
						cuy = ruy + 42f;
						cu_anic = 1;
						cu_anifx = true;
						cu_anify = false;
						break;
				}
					cu_bf = false;
					break;
			}


			// Positions are scaled by 0.01, so an offset of 14 moves the sprite 0.14 local units
			// from the parent.
			ruTR.localPosition = new Vector3(rux * 0.01f, ruy * 0.01f, 0f);
			// Chr[ru_anic] must already have been filled by ResetStatus for this character.
			ruSR.sprite = Chr[ru_anic];
			ruSR.flipX = ru_anifx;
			cuTR.localPosition = new Vector3(cux * 0.01f, cuy * 0.01f, 0f);
			// fperf shifts the cup frame to the second set of three sprites in cupChr.
			if (Ceremony_ButtonCtrl.fperf)
			{
				cuSR.sprite = cupChr[cu_anic + 3];
			}
			else
			{
				cuSR.sprite = cupChr[cu_anic];
			}
			cuSR.flipX = cu_anifx;
			cuSR.flipY = cu_anify;

			// Only the sorting orders 11 and 12 are swapped, so cu_bf alone decides which of the
			// two sprites draws on top.
			if (cu_bf)
			{
				ruSR.sortingOrder = 12;
				cuSR.sortingOrder = 11;
			}
			else
			{
				ruSR.sortingOrder = 11;
				cuSR.sortingOrder = 12;
			}
		}
	}


	/// <summary>
	/// Must be called before the runner animates: it sets the index every lookup in Update uses and
	/// fills Chr with this character's frames.
	/// </summary>
	public void ResetStatus(int id)
	{
		ruid = id;
		// Loads every sprite in the resource folder and picks frames by name; for example,
		// character 5, frame 1 is crunner_5_1. Array.Find returns null when no sprite has that
		// name.
		Sprite[] sp = Resources.LoadAll<Sprite>("Images/crunner/");
		switch (Game_RunnerBorn.ruchara[id])
		{
			// Frame counts match the highest ru_anic each character reaches in Update: three for
			// 17 and 20, four for 30, and two for the rest.
			case 17: case 20:
				for (int i = 0; i < 3; i++)
				{
					// The lambda captures the loop variable, but Array.Find calls it right away,
					// so each search uses the current i.
					Chr[i] = System.Array.Find(sp, (sprite) => sprite.name.Equals("crunner_" + Game_RunnerBorn.ruchara[id].ToString() + "_" + i.ToString()));
				}
				break;
			case 30:
				for (int i = 0; i < 4; i++)
				{
					Chr[i] = System.Array.Find(sp, (sprite) => sprite.name.Equals("crunner_" + Game_RunnerBorn.ruchara[id].ToString() + "_" + i.ToString()));
				}
				break;
			default:
				for (int i = 0; i < 2; i++)
				{
					Chr[i] = System.Array.Find(sp, (sprite) => sprite.name.Equals("crunner_" + Game_RunnerBorn.ruchara[id].ToString() + "_" + i.ToString()));
				}
				break;
		}

		// With frank 0 and fperf set, the parent is moved to world position (0, 0.16, 0);
		// transform.position is in world space, unlike the localPosition writes in Update.
		if (Ceremony_ButtonCtrl.frank[ruid] == 0 && Ceremony_ButtonCtrl.fperf)
		{
			transform.parent.position = new Vector3(0f, 0.16f, 0f);
		}
	}
}
