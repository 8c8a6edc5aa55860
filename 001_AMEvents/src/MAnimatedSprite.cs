/*
 * Plays a frame animation on this object's SpriteRenderer, driven from Update by elapsed time and
 * fps. Public frame numbers are 1-based and are stored 0-based in _current. Playback is either a
 * start..end range or an explicit sequence of frame numbers. With once set, it stops at the end
 * and fires the callback given to play.
 */
using UnityEngine;

public class MAnimatedSprite : MSprite
	{
	public Sprite[] frames;
	public float fps = 12f;
	public int firstFrame = -1;
	public int lastFrame = -1;
	public int[] framesSequence;
	public bool once;
	SpriteRenderer sr;
	public bool playing;
	public bool paused;
	Func _complete;
	private int _current;
	private int _startFrame;
	private int _endFrame;
	private int _framesTotal;
	private Sprite _currentFrame;
	private float time;
	private int[] sequence;

	public delegate void Func (MAnimatedSprite target);

	void Start () {
		sr = renderer as SpriteRenderer;
		_current = 0;
		if(framesSequence.Length > 0) {
			play(framesSequence, once);
		} else if(firstFrame != -1 && lastFrame != -1) {
			play(firstFrame, lastFrame, once);
		} else {
			showCurrentFrame();
		}
	}
	 
	void Update () {
		if(paused || !playing) return;
		time += Time.deltaTime;
		if(sequence != null) {
			int f = (int)(time*fps);
			f %= sequence.Length;
			if(_current != sequence[f]-1) {
				// A once sequence ends when the index wraps after its last entry; an entry outside
				// 1..frames.Length also ends playback.
				if((_current == sequence[sequence.Length-1] - 1 && once) || (sequence[f] < 1 || sequence[f] > frames.Length)) {
					sequence = null;
					completeOnce();
					return;
				}
				_current = sequence[f]-1;
			}
		} else {
			int f = (int)(time*fps);
			// Example: at fps 12 over frames 1..4, at 0.34 s f is 4 mod 4 = 0. If _current is
			// already the end frame, a once animation completes instead of wrapping.
			f %= _endFrame-_startFrame+1;
			if(_current != _startFrame+f) {
				if(_current == _endFrame && once) {
					completeOnce();
					return;
				}
				_current = _startFrame+f;
			}
		}
		showCurrentFrame();
	}
	 
	public int currentFrame {
		get {
			return _current+1;
		}
	}

	public int framesTotal {
		get {
			return frames.Length;
		}
	}

	public void play(int startFrame = 1, int endFrame = -1, bool once = false, Func complete = null) {
		stop(false);
		sequence = null;
		_startFrame = startFrame-1;
		_endFrame = endFrame > 0 ? endFrame-1 : frames.Length-1;
		this.once = once;
		if(once) _complete = complete;
		_current = _startFrame;
		time = 0;
		showCurrentFrame();
		playing = true;
	}

	public void play(int[] frames, bool once = false, Func complete = null) {
		stop(false);
		sequence = frames;
		if(sequence == null || sequence.Length == 0 || sequence[0] < 1 || sequence[0] > this.frames.Length) return;
		_current = sequence[0] - 1;
		// The range overload clears sequence, so it is assigned again afterwards.
		play(_current+1, -1, once, complete);
		sequence = frames;
	}

	public void stop(bool complete = false) {
		playing = false;
		if(complete) completeOnce();
	}

	public void reset() {
		gotoAndStop(1);
	}

	public void gotoAndStop(int frame) {
		playing = false;
		_current = Mathf.Max(Mathf.Min(frames.Length-1, frame-1), 0); 
		showCurrentFrame();
	}

	void completeOnce() {
		playing = false;
		if(_complete != null) {
			// The callback is cleared before it runs, so it can start a new play with its own
			// callback.
			Func a = _complete;
			_complete = null;
			a(this);
		}
	}

	void showCurrentFrame() {
		if(frames == null || frames.Length == 0) return;
		if(_currentFrame == frames[_current]) return;
		_currentFrame = frames[_current];
		if(_currentFrame != null) sr.sprite = _currentFrame;
	}

	public void dispose() {
		frames = null;
		sequence = null;
		Destroy(gameObject);
	}

	public void pause() {
		paused = true;
	}

	public void resume() {
		paused = false;
	}
	}
