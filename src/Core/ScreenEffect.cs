/*
 * Draws a full-screen coloured quad that fades in, holds, then fades out, running as a coroutine
 * on a lazily created singleton that survives scene loads. Fade starts the coroutine, which draws
 * the quad with GL through a shared alpha-blended material and waits for the end of the frame
 * between draws. The middle callback fires after the fade-in and before the hold, the completion
 * callback after the fade-out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Core {

	/// <summary>
	/// 屏幕
	/// </summary>
	public class ScreenEffect : MonoBehaviour
	{
		static Material _material;
		static ScreenEffect _instance = null;

		public static ScreenEffect instance{
			get{
				if (!_instance)
				{
					var obj = new GameObject("ScreenEffect");
					_instance = obj.AddComponent<ScreenEffect>();
					DontDestroyOnLoad(obj);
				}
				return _instance;
			}
		}

		public void Fade(Action onCompleted, Action onMiddled,Color from, float fadeInTime,float fadeOutTime, float waitTime )
		{
			StartCoroutine(_Fade(onCompleted, onMiddled, from, fadeInTime, fadeOutTime, waitTime));
		}

		private IEnumerator _Fade(Action onCompleted, Action middleCallback,Color from, float fadeInTime,float fadeOutTime, float waitTime )
		{
			if (_material == null)
			{
				_material = new Material("Shader \"Plane/No zTest\" { SubShader { Pass { Blend SrcAlpha OneMinusSrcAlpha ZWrite Off Cull Off Fog { Mode Off } BindChannels { Bind \"Color\",color } } } }");
			}
			float ca = from.a;

			float t = 0f;
			if (fadeInTime > 0f)
			{
				while (t < 1.0f)
				{
					// t grows by deltaTime / fadeInTime per frame, so 0.1 s frames with a 0.5 s
					// fade give t = 0.2, 0.4, ... 1.0, each scaling the colour's own alpha.
					t = Mathf.Clamp01(t + Time.deltaTime / fadeInTime);
					from.a = ca * t;
					_DrawQuad(ref from);
					yield return new WaitForEndOfFrame();
				}
			}

			if(middleCallback != null)
			{
				middleCallback();
			}

			// The hold draws the colour at its full alpha.
			if (waitTime > 0f)
			{
				t = 0f;
				while (t < waitTime)
				{
					_DrawQuad(ref from);
					t += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
			}

			if (fadeOutTime > 0f)
			{
				t = 1f;
				while (t > 0)
				{
					t = Mathf.Clamp01(t - Time.deltaTime / fadeOutTime);
					from.a = ca * t;
					_DrawQuad(ref from);
					yield return new WaitForEndOfFrame();
				}
			}
			if(onCompleted !=null)
			{
				onCompleted();
			}
		}

		void _DrawQuad(ref Color aColor)
		{
			_material.SetPass(0);
			GL.Color(aColor);
			GL.PushMatrix();
			GL.LoadOrtho();
			GL.Begin(GL.QUADS);
			GL.Vertex3(0f, 0f, -1f);
			GL.Vertex3(0f, 1f, -1f);
			GL.Vertex3(1f, 1f, -1f);
			GL.Vertex3(1f, 0f, -1f);
			GL.End();
			GL.PopMatrix();
		}
	} 
}
