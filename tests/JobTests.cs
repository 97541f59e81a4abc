// One test a job of shared/JOBS.md (J1-J14), each run through the example host's scenes and the stand-ins.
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
			TestGame.Boot();
			Assert.Equal("", TestGame.Do("show"));
		}
	}
}
