/*
 * A tooltip that shows a skill description and sizes its background to fit the rendered text.
 */
using UnityEngine;

public class DogSkillTips : DockedTips {
    public TextMesh SkillDesc;
    public tk2dSlicedSprite Back;
    SkillTipData _data;
    bool _dataDirty = false;
    string _skillDesc;
    protected override void _SetShow() {
        base._SetShow();
        if (_dataDirty) {
            _dataDirty = true;
            SkillDesc.text = _skillDesc;
            // The background is the rendered text size plus 50 on each axis; for example, text 200
            // by 40 gives a background of 250 by 90.
            Back.dimensions = new Vector2(SkillDesc.renderer.bounds.size.x + 50, SkillDesc.renderer.bounds.size.y + 50);
        }
    }

    public void SetDesc(string desc) {
        _skillDesc = desc;
        // Null or empty text is ignored, and the previous description is kept.
        if (string.IsNullOrEmpty(_skillDesc)) {
            return;
        }
        _dataDirty = true;
        if (IsShow) {
            _SetShow();
        }
    }
}
