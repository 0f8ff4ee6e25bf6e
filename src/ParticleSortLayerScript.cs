using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {

    public string Name = "Backgrounds";
    public int order = 95;
	// Use this for initialization
	void Start () {
 
            particleEmitter.renderer.sortingLayerName = Name;
            particleEmitter.renderer.sortingOrder = order;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
