// What every test shares: a fresh example scene, and tests run one at a time.
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class scene_test {

	protected scene s = new scene();
	
	protected string kills => s.hud.GetComponent<UnityEngine.UI.Text>().text;
	protected string[] played => s.sound.GetComponent<AudioSource>().played.Select(c => c.name).ToArray();
	protected GameObject[] tagged (string tag) => GameObject.FindGameObjectsWithTag(tag);

}
