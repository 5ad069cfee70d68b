/*
 * Destroys the block 0.1 s after anything collides with it.
 */
using UnityEngine;
using System.Collections;

public class Block : MonoBehaviour {
		IEnumerator BlockDestroy() {
			yield return new WaitForSeconds(0.1f);
			Destroy(this.gameObject);
		}
		
		void OnCollisionEnter(Collision collision){
			this.StartCoroutine(BlockDestroy());
		}
}
