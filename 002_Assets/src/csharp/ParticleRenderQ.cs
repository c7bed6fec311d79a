/*
 * Passes one render queue value to every listed particle sorting controller and UV animation
 * component, skipping null entries.
 */
using UnityEngine;
using System.Collections.Generic;

//特效排序
public class ParticleRenderQ : MonoBehaviour {
	public List<SortingLayerController> AllParticle = new List<SortingLayerController>();
	public List<UVAnimationLiuGuang> AllLiuGuan = new List<UVAnimationLiuGuang>();

	//设置RendeQ
	public void SetRenderQ(int RenderQ,bool SetLayer = false) {
		for(int i = 0 ; i < AllParticle.Count ; i++) {
			if(AllParticle[i] != null) {
				if(SetLayer) {
					AllParticle[i].mLayer    = "Layer 1";
					AllParticle[i].mUpdate = true;
				}
                else
                {
                    AllParticle[i].SetRenderQueue(RenderQ);
                }
			}
		}
		for(int i = 0 ; i < AllLiuGuan.Count ; i++) {
			if(AllLiuGuan[i] != null) {
				AllLiuGuan[i].RenderQune = RenderQ;
				AllLiuGuan[i].enabled = true;
			}
		}
	}
}
