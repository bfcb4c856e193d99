// Stand-in for the uniSWF Flash player: clips with no art, and a renderer that prints each
// visible change as one line.
using System;
using System.Collections.Generic;
using pumpkin.events;

namespace UniSWF {}
namespace pumpkin.geom {}
namespace pumpkin.system {}
namespace pumpkin.utils {}
namespace pumpkin.filters {}
namespace pumpkin.media {}
namespace pumpkin.external {}

namespace pumpkin.events {
	public class MouseEvent {
		public const string MOUSE_DOWN = "mouseDown", MOUSE_UP = "mouseUp", CLICK = "click";
		public string type;
		public float stageY;
		public object currentTarget;
		public MouseEvent(string type, float stageY) { this.type = type; this.stageY = stageY; }
	}
}

namespace pumpkin.display {
	public class MovieClip {
		static Dictionary<string, MovieClip> named = new Dictionary<string, MovieClip>();
		public string name;
		float _x;
		int frame = 1;
		List<KeyValuePair<string, Action<MouseEvent>>> listeners = new List<KeyValuePair<string, Action<MouseEvent>>>();

		public MovieClip(string name) {
			this.name = name;
			named[name] = this;
		}
		// The clip made last under that name, or null.
		public static MovieClip find(string name) {
			MovieClip c;
			return named.TryGetValue(name, out c) ? c : null;
		}
		public float x {
			get { return _x; }
			set { if (_x != value) Console.WriteLine(name + " x " + value); _x = value; }
		}
		public int currentFrame { get { return frame; } }
		public void gotoAndStop(int f) {
			if (frame != f) Console.WriteLine(name + " frame " + f);
			frame = f;
		}
		/// <summary>
		/// This stub only records the frame and prints it; unlike a playing clip in uniSWF, nothing
		/// here advances frames afterwards.
		/// </summary>
		public void gotoAndPlay(int f) {
			Console.WriteLine(name + " plays from frame " + f);
			frame = f;
		}
		public void addEventListener(string type, Action<MouseEvent> listener) {
			listeners.Add(new KeyValuePair<string, Action<MouseEvent>>(type, listener));
		}
		public void dispatchEvent(MouseEvent e) {
			e.currentTarget = this;
			foreach (var l in listeners) if (l.Key == e.type) l.Value(e);
		}
	}

	public class Stage {
		List<MovieClip> children = new List<MovieClip>();
		public void addChild(MovieClip c) {
			if (children.Contains(c)) return;
			children.Add(c);
			Console.WriteLine("stage + " + c.name);
		}
		public void removeChild(MovieClip c) {
			if (children.Remove(c)) Console.WriteLine("stage - " + c.name);
		}
	}
}

namespace pumpkin.text {
	public class TextField {
		public string name;
		string _text = "";
		public TextField(string name) { this.name = name; }
		public string text {
			get { return _text; }
			set { if (_text != value) Console.WriteLine(name + " text " + value); _text = value; }
		}
	}
}
