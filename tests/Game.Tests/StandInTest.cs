using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// Each test starts from the stand-in's reset.
	public abstract class StandInTest : IDisposable
	{
		protected StandInTest() { StandIn.Reset(); }
		public void Dispose() { StandIn.Reset(); }
	}
}
