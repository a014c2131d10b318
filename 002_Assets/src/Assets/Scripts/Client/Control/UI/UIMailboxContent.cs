/*
 * Popup that shows one mail. SetMailContent stores the mail, labels the action button by whether
 * the mail has attachments, hides the old content and asks the server to mark an unread mail as
 * read. The text, title and award rows are built only when the show animation completes. At that
 * point the attachments block is stacked under the text and the scroll length is set. The action
 * button requests the attachments when there are any, and the popup closes either way.
 */
using System;
using UnityEngine;
using proto;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UIMailboxContent : UIPopBase {

    public TextMesh Title;
    public TextMesh Content;

    public tk2dUIScrollableArea ScrollableArea;

    public UISortingLayerSetup AwardSortingSetup;

    public GameObject Attachments;
    public tk2dSlicedSprite AttachmentBg;
    public TextMesh Attachments_Label;
    public TextMesh ButtonLabel;
    public GameObject MailContent;

    public tk2dUIItem Button;

    private MailItem _data;

    void Awake() {
        Button.OnClick += OnButtonClick;


        Attachments_Label.text = mySingleton<MyLanguageManager>.Instance.GetSysText("mail_attachments");
    }

    void OnButtonClick() {
        // Attachments are requested by the mail's content id.
        if (_data != null && _data.HasAttachments()) {
            mySingleton<MyNetManager>.Instance.mailController.GetAttachments(_data.content.id);
        }
        Close();
    }

    public void SetMailContent(MailItem data) {
        _data = data;
        if (_data == null) return;

        if (_data.HasAttachments()) {
            ButtonLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("mail_receive");
        } else {
            ButtonLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("system_close");
        }

        // Hides the previous mail until _SetShowComplete fills in this one, and resets the scroll
        // value to 0.
        ClearContent();

        if (!_data.HasRead()) {
            mySingleton<MyNetManager>.Instance.mailController.ReadMail(_data.content.id);
        }
    }

    protected override void _SetShowComplete()
    {
        if (_data != null) {
            MailContent.SetActive(true);
            // Regex.Unescape turns escape sequences such as \n in the stored text into real
            // characters; the text is then split into lines and passed to StringUtil.WarpWord with
            // 36.
            Content.text = StringUtil.WarpWord(Regex.Unescape(_data.content.content).Split('\n'), 36);
            Title.text = _data.content.title;

            if (_data.HasAttachments()) {
                Attachments.SetActive(true);
                SetAwards(_data.content);

                // Places the attachments block 10 units below the rendered text; text at y -20
                // that is 200 units tall puts it at y -230.
                Attachments.transform.localPosition = new Vector3(Attachments.transform.localPosition.x, Content.transform.localPosition.y - Content.renderer.bounds.size.y - 10f, 0);

                // Background height covers every award row, the award container's offset and a
                // 10-unit margin. With _firstSize 65, three rows and the container at y -40, this
                // is 195 + 40 + 10 = 245.
                AttachmentBg.dimensions = new Vector2(AttachmentBg.dimensions.x, _firstSize * _awardItems.Count - AwardSortingSetup.transform.localPosition.y + 10f);
                // Scroll length runs to the bottom of the background plus 10, i.e. 230 + 245 + 10
                // = 485 with the numbers above.
                ScrollableArea.ContentLength = -Attachments.transform.localPosition.y + AttachmentBg.dimensions.y + 10f;
            } else {
                Attachments.SetActive(false);
                // Without attachments only the text counts, e.g. 20 + 200 + 10 = 230.
                ScrollableArea.ContentLength = -Content.transform.localPosition.y + Content.renderer.bounds.size.y + 10f;
            }
        } else {
            ClearContent();
        }
    }

    private void ClearContent() {
        MailContent.SetActive(false);
        ScrollableArea.Value = 0f;
    }

    public void SetAwards(t_mail_one mailItem) {
        ClearAwards();
        UIAwardItems item = null;
        int goodsLen = mailItem.mail_goods.Count;
        AwardData awardData = new AwardData {
            coin = mailItem.coin,
            gold = mailItem.gold,
            goods_tid = new int[goodsLen],
            goods_num = new int[goodsLen]
        };
        if (goodsLen > 0) {
            for (int i =0; i < goodsLen; ++i) {
                t_mail_goods_one tmg = mailItem.mail_goods[i];
                int goods_tid = tmg.goods_tid;
                int goods_num = tmg.goods_num;
                awardData.goods_tid[i] = goods_tid;
                awardData.goods_num[i] = goods_num;
            }
        }
        // Only the converted AwardData is read below, so the rows follow its values rather than
        // the raw mail fields.
        awardData.ConvertGoodsToMoney();

        #region coin
        // Each positive amount adds one row, in the fixed order coin, gold, arena coin, tower
        // coin, energy, experience, then goods. The item variable carries the previous row, so
        // AddAwards can stack the next row below it.
        if (awardData.coin > 0) {
            item = AddAwards(item, AwardItemType.awardsmall_coin);
            item.Icon.SetSprite(AwardItemType.awardsmall_coin.ToString());
            item.Count.text = "x" + awardData.coin;
            item.Layout();
            _awardItems.Add(item);
        }
        #endregion
        #region gold
        if (awardData.gold > 0) {
            item = AddAwards(item, AwardItemType.awardsmall_gold);
            item.Icon.SetSprite(AwardItemType.awardsmall_gold.ToString());
            item.Count.text = "x" + awardData.gold;
            item.Layout();
            _awardItems.Add(item);
        }
        #endregion
        #region arena
        if (awardData.arena_coin > 0) {
            item = AddAwards(item, AwardItemType.awardsmall_arenacoin);
            item.Icon.SetSprite(AwardItemType.awardsmall_arenacoin.ToString());
            item.Count.text = "x" + awardData.arena_coin;
            item.Layout();
            _awardItems.Add(item);
        }
        #endregion
        #region tower
        if (awardData.tower_coin > 0) {
            item = AddAwards(item, AwardItemType.awardsmall_towercoin);
            item.Icon.SetSprite(AwardItemType.awardsmall_towercoin.ToString());
            item.Count.text = "x" + awardData.tower_coin;
            item.Layout();
            _awardItems.Add(item);
        }
        #endregion
        #region energy
        if (awardData.power > 0) {
            item = AddAwards(item, AwardItemType.awardsmall_energy);
            item.Icon.SetSprite(AwardItemType.awardsmall_energy.ToString());
            item.Count.text = "x" + awardData.power;
            item.Layout();
            _awardItems.Add(item);
        }
        #endregion
        #region exp
        if (awardData.exp > 0) {
            item = AddAwards(item, AwardItemType.awardsmall_exp);
            item.Icon.SetSprite(AwardItemType.awardsmall_exp.ToString());
            item.Count.text = "x" + awardData.exp;
            item.Layout();
            _awardItems.Add(item);
        }
        #endregion

        #region goods
        for (int i = 0; i < goodsLen; ++i) {
            int goods_tid = awardData.goods_tid[i];
            int goods_num = awardData.goods_num[i];
            // Goods entries whose template id or count is not positive get no row.
            if (goods_tid > 0 && goods_num > 0) {
                item = AddAwards(item, AwardItemType.awardsmall_goods);
                item.Count.text = "x" + goods_num;
                item.GoodsIcon.SetData(new GoodsNode().Init(1, goods_tid, goods_num, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(goods_tid)));
                item.Layout();
                _awardItems.Add(item);
            }
        }
        #endregion

        AwardSortingSetup.UpdateLayers();
    }

    private UIAwardItems AddAwards(UIAwardItems lastItem, AwardItemType type) {
        UIAwardItems item = UIFactory.Instance.CreateAwardItem(type);
        item.transform.parent = AwardSortingSetup.transform;
        if (lastItem != null) {
            Vector3 pos = lastItem.transform.localPosition;
            // Measured once, from the first row placed after another, as that row's predecessor
            // height plus 15. It stays 0 until then and is kept for later mails.
            if (_firstSize <= 0) {
                _firstSize = lastItem.Size.y + 15f;
            }
            // Rows step down by the same amount each time; if the first row is 50 units tall, rows
            // sit at y 0, -65 and -130.
            pos.y -= _firstSize;
            item.transform.localPosition = pos;
        } else {
            item.transform.localPosition = Vector3.zero;
        }
        // Setting the parent keeps the world scale, so the local scale is reset to one.
        item.transform.localScale = Vector3.one;
        return item;
    }

    private void ClearAwards() {
        IEnumerator<UIAwardItems> enumerator = _awardItems.GetEnumerator();
        while (enumerator.MoveNext()) {
            UIFactory.Instance.DestroyAwardItem(enumerator.Current);
        }
        enumerator.Dispose();
        _awardItems.Clear();
    }

    private readonly List<UIAwardItems> _awardItems = new List<UIAwardItems>();
    private float _firstSize;
}
