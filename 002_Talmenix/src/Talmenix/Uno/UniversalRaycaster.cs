/*
 * Raycasts the current mouse position through the active EventSystem and filters the hits by
 * layer.
 */
namespace Talmenix.Uno
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.EventSystems;

	public static class UniversalRaycaster
	{
		private static List<RaycastResult> raycastResults;
		private static PointerEventData currentPtEventData;

		/// <summary>
		/// The default mask allows every layer except layer 2, Unity's Ignore Raycast layer.
		/// </summary>
		public static IList<RaycastResult> Cast(int layerMask = ~(1 << 2))
		{
			var eventSystem = EventSystem.current;
			if (eventSystem == null)
			{
				return new RaycastResult[0];
			}

			if (raycastResults == null)
			{
				raycastResults = new List<RaycastResult>();
			}
			// The static list is reused between calls; the filtered result is copied into a new
			// array.
			raycastResults.Clear();

			var ptEventData = new PointerEventData(eventSystem);
			ptEventData.position = Input.mousePosition;
			eventSystem.RaycastAll(ptEventData, raycastResults);
			return raycastResults.Where(r => ((1 << r.gameObject.layer) & layerMask) != 0).ToArray();
		}

		public static bool IsOnTop(GameObject go, int layerMask = ~(1 << 2))
		{
			var results = Cast(layerMask);
			if (results.Count > 0)
			{
				// Compares only the topmost hit, so a hit on a child of go returns false.
				return results[0].gameObject == go;
			}
			return false;
		}
	}
}
