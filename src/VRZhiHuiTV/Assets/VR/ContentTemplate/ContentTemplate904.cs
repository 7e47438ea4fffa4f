/*
 * A subclass that only forwards Awake, FreshData and InitData to ContentTemplate; the 904
 * behaviour comes from the base class checking the object name.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using WelvaVan;

public class ContentTemplate904 : ContentTemplate {

    public override void Awake() {
        base.Awake();
    }

    public override void FreshData(VRRefreshVodListRespVo nodes) {
        base.FreshData(nodes);
    }

    public override void InitData(int index, VRContentListSubNodesItemRespVo node) {
        base.InitData(index, node);
    }
}
