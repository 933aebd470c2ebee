/*
 * Plain row record for the fragment-type table: id, name, hero type and probability.
 */
using UnityEngine;

public class FragmentTypeConfig {

	public int nID;
	public string strTypeName = string.Empty;
	public SelectHeroType eType;
	public float fProbability;

}
