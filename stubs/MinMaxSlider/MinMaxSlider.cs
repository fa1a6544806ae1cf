// Stand-in for the MinMaxSlider UI asset (not served): a small working two-handle slider.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace MinMaxSlider
{
	public class MinMaxSlider : MonoBehaviour
	{
		[Serializable] public class SliderEvent : UnityEvent<float, float> { }

		[Serializable]
		public struct MinMaxValues
		{
			public float minValue, maxValue;
		}

		[SerializeField] protected float minLimit = 0f, maxLimit = 1f;
		[SerializeField] protected float minValue = 0f, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();

		public MinMaxValues Values { get { return new MinMaxValues { minValue = minValue, maxValue = maxValue }; } }

		public void SetValues(float min, float max)
		{
			minValue = Mathf.Clamp(min, minLimit, maxLimit);
			maxValue = Mathf.Clamp(max, minValue, maxLimit);
			onValueChanged.Invoke(minValue, maxValue);
		}
	}
}
