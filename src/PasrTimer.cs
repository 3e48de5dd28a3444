/// <summary>
/// Envelope of four stages, 0 predelay, 1 attack, 2 sustain and 3 release, each lasting its time:
/// the value is 0 in predelay, rises from 0 to 1 in attack, stays 1 in sustain, falls from 1 to 0
/// in release, and is 0 after.
/// </summary>
public class PasrTimer {
	float[] durations;
	int stage;
	float time;

	public PasrTimer(float predelay, float attack, float sustain, float release) {
		durations = new float[]{predelay, attack, sustain, release};
	}

	public void SetStage(int n) {
		stage = n;
		time = 0;
		Tick(0);
	}

	public float Tick(float dt) {
		time += dt;
		while (stage < 4 && time >= durations[stage]) {
			time -= durations[stage];
			stage++;
		}
		return GetValue();
	}

	public float GetValue() {
		switch (stage) {
		case 1:
			return time / durations[1];
		case 2:
			return 1;
		case 3:
			return 1 - time / durations[3];
		default:
			return 0;
		}
	}
}
