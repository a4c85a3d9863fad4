/*
 * Marker attribute with no data, applied once per field or property.
 */
using System;
using UnityEngine;

namespace Talmenix.Uno
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property,Inherited=true,AllowMultiple=false)]
	public sealed class BBJsonIgnoreAttribute : Attribute
	{

	}
}
