using System;
using System.Collections.Generic;
using UnityEngine;

namespace Program.Tests
{
	/// <summary>An empty level scene with an inactive root, so a test sets the fields of what it builds there before
	/// Awake. Dispose removes the root, goes back to the Menu and restores the stored conditions.</summary>
	public abstract class LevelFixture : IDisposable
	{
		protected readonly GameHost host;
		protected readonly GameObject root;
		readonly List<DynamicData> saved;

		protected LevelFixture(GameHost host, string level, string rootName)
		{
			this.host = host;
			saved = new List<DynamicData>(GameController.GetAllDynamicCondition());
			EgoManager.Current.GotoLevel(level);
			host.Run(0.2f);
			root = new GameObject(rootName);
			root.SetActive(false);
		}

		public virtual void Dispose()
		{
			UnityEngine.Object.DestroyImmediate(root);
			EgoManager.Current.GotoMainScene();
			host.Run(0.2f);
			GameController.GetAllDynamicCondition().Clear();
			GameController.GetAllDynamicCondition().AddRange(saved);
		}
	}
}
