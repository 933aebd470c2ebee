/*
 * Plain row record for the fragment-count table: id, count and probability.
 */
using UnityEngine;

public class FragmentNumConfig {

	public int nID;
	public int nNum;
	public float fProbability;

}
