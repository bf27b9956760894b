// The building blocks that the scenes and SlotBars share: objects (under a parent given as a Transform or as a
// GameObject), components, sprites, labels, sprite animations, tweens, atlases and a sound manager's clips.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	public abstract partial class Scene
	{
		internal static GameObject Go(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			go.transform.parent = parent;
			go.SetActive(active);
			return go;
		}

		internal static GameObject Go(string name, GameObject parent, bool active = true) { return Go(name, parent.transform, active); }

		internal static T Add<T>(string name, Transform parent) where T : Component { return Go(name, parent).AddComponent<T>(); }

		internal static UISprite Sprite(string name, Transform parent, string spriteName, bool active = true)
		{
			var spt = Go(name, parent, active).AddComponent<UISprite>();
			spt.spriteName = spriteName;
			return spt;
		}

		internal static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true) { return Sprite(name, parent.transform, spriteName, active); }

		// A sprite of the atlas on the given object.
		internal static UISprite Sprite(GameObject go, UIAtlas atlas, string spriteName)
		{
			var spt = go.AddComponent<UISprite>();
			spt.atlas = atlas;
			spt.spriteName = spriteName;
			return spt;
		}

		internal static UILabel Label(string name, Transform parent) { return Add<UILabel>(name, parent); }

		internal static UILabel Label(string name, GameObject parent) { return Label(name, parent.transform); }

		// A sprite of the atlas, played by iG_UISpriteAnimation over the frames that start with prefix.
		internal static iG_UISpriteAnimation Anim(string name, Transform parent, UIAtlas atlas, string spriteName, string prefix, bool active = true)
		{
			UISprite spt = Sprite(name, parent, spriteName, active);
			spt.atlas = atlas;
			var ani = spt.gameObject.AddComponent<iG_UISpriteAnimation>();
			ani.m_Prefix = prefix;
			return ani;
		}

		// Tweens wait, disabled, until the code plays them (1 s is NGUI's own default).
		internal static T Tween<T>(GameObject go, float duration = 1f) where T : UITweener
		{
			var tw = go.AddComponent<T>();
			tw.duration = duration;
			tw.enabled = false;
			return tw;
		}

		internal static UIAtlas Atlas(string name, IEnumerable<string> sprites, Transform parent = null)
		{
			var atlas = Go(name, parent).AddComponent<UIAtlas>();
			atlas.spriteList = sprites.Select(s => new UISpriteData { name = s }).ToList();
			return atlas;
		}

		// Every AudioClip field of a sound manager gets a silent clip named after it.
		internal static T Clips<T>(T sounds)
		{
			foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
				f.SetValue(sounds, new AudioClip { name = f.Name });
			return sounds;
		}

		// Frame names prefix0 ... prefix(count - 1).
		internal static IEnumerable<string> Seq(string prefix, int count) { return Enumerable.Range(0, count).Select(i => prefix + i); }
	}
}
