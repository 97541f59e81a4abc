using System.Linq;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class JobTests
	{
		[Fact]
		public void J1_Start()
		{
			var log = new System.Collections.Generic.List<string>();
			UnityHost.Log = s => log.Add(s);
			TestGame.ResetGameStatics(); Example.ExampleHost.Boot("/tmp/t2data-" + System.Guid.NewGuid());
			UnityHost.Run(5);
			Assert.Equal("", TestGame.Do("show") + string.Join("\n", log.Take(30)));
		}
	}
}
