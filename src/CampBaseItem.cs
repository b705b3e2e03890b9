/*
 * Base for campaign list entries, holding the entry id and group ids for subclasses, with no-op
 * Init and UpdateInfo overloads for both campaign data types.
 */
using UnityEngine;

public class CampBaseItem : MonoBehaviour {

    protected int _id;
    protected int _mainGroup;
    protected int _group;

	void Awake () {
	}

    public int Id
    {
        get { return _id; }
    }

    public virtual void Init(CampVo campVo) { }

    public virtual void Init(CampVoExtend campVo) { }

    public virtual void UpdateInfo(CampVo campVo) { }

    public virtual void UpdateInfo(CampVoExtend campVo) { }
}
