/*
 * An edit-mode tool that draws one button. When it is clicked, it wires SetClothes to two
 * handlers. The first clears every BodyEnum-named sprite. The second applies each piece's saved
 * sprite and position, taken from ClothesSavePos and ReadClothesSpr_Edit. The tool then applies
 * the current clothesName and removes itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangeClothes_Edit : MonoBehaviour {
    private void OnGUI() {
        if(UnityEngine.GUILayout.Button("执行")) {
            SetClothes setClothes = GetComponent<SetClothes>();
            setClothes.forHitColl = transform.Find("Body").GetComponent<Collider>();
            setClothes.undressClothes += () => {
                foreach(var item in System.Enum.GetNames(typeof(BodyEnum))) {
                    FindHelper.FindChild<SpriteRenderer>(transform, item).sprite = null;
                }
            };
            setClothes.changeClothes += (clothesName) => {
                // Casting the index to BodyEnum assumes the enum values run 0, 1, 2 and so on, in
                // step with GetNames.
                for(int i = 0; i < System.Enum.GetNames(typeof(BodyEnum)).Length; i++) {
                    ClothesPiese clothesPos = ClothesSavePos.Instance.DataInfo.AllClothesPos[clothesName][(BodyEnum)i];
                    SpriteRenderer pieceClothesSR = FindHelper.FindChild<SpriteRenderer>(transform, ((BodyEnum)i).ToString());
                    // An empty sprName leaves the current sprite in place, but the piece is still
                    // moved to its saved position.
                    if(!string.IsNullOrEmpty(clothesPos.sprName)) {
                        pieceClothesSR.sprite = ReadClothesSpr_Edit.Instance.allClothes_Spr[clothesName][clothesPos.sprName];
                    }
                    pieceClothesSR.transform.localPosition = clothesPos.clothesPos;
                }
            };
            setClothes.ChangeClothes(setClothes.clothesName);

            // DestroyImmediate is used because deferred Destroy is not allowed in edit mode. The
            // button works once per component.
            DestroyImmediate(this);
        }
    }
}
