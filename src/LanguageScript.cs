/*
 * Keeps static, app-wide text lists: a nickname pool in two languages, dialog lines, coin shop
 * prices and flight prices. Set_Dialog fills the dialog and price lists for the language chosen by
 * GameManager.mIsKorean. UIChange then copies the first six dialog lines into CachedManager's
 * dialog text fields, so Set_Dialog must run first. Every setter appends without clearing, so
 * repeated calls add duplicate blocks after the first.
 */
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

using TMPro;

using DG.Tweening;
public class LanguageScript
{
    /// <summary>
    /// After Set_NickName runs, holds 100 Korean names at indices 0 to 99 followed by 100 English
    /// names at 100 to 199; some names repeat, such as "1945" in both halves and "space" twice in
    /// the English half.
    /// </summary>
    public static List<string> mNickName = new List<string>();
    /// <summary>
    /// Gets seven entries per Set_Dialog call, in the same order for both languages: exit prompt,
    /// review request, thanks for rating, watch an ad to play the selected fighter, leave to the
    /// menu, continue at 70% of the level, and a join-the-battle invitation.
    /// </summary>
    public static List<string> mDialog = new List<string>();
    /// <summary>
    /// Gets six display strings per call, kept as preformatted text, so nothing here converts or
    /// computes a price.
    /// </summary>
    public static List<string> mCoinShopPrice = new List<string>();
    /// <summary>
    /// Gets two display strings per call; each language adds the same value twice.
    /// </summary>
    public static List<string> mFlightPrice = new List<string>();
    #region Set_NickName
    /// <summary>
    /// Adds all 200 names in one pass; nothing checks whether the list was already filled, so a
    /// second call yields 400 entries.
    /// </summary>
    public static void Set_NickName()
    {
        mNickName.Add("당근");
        mNickName.Add("호박");
        mNickName.Add("고구마");
        mNickName.Add("서울");
        mNickName.Add("부산");
        mNickName.Add("갈매기");
        mNickName.Add("호랑이");
        mNickName.Add("신사동");
        mNickName.Add("에이스");
        mNickName.Add("왕자");
        mNickName.Add("공주");
        mNickName.Add("압구정");
        mNickName.Add("한국");
        mNickName.Add("대륙");
        mNickName.Add("광주");
        mNickName.Add("인천");
        mNickName.Add("사이다");
        mNickName.Add("트와이스");
        mNickName.Add("브레드");
        mNickName.Add("나혼자");
        mNickName.Add("마포");
        mNickName.Add("보안관");
        mNickName.Add("파일럿");
        mNickName.Add("1945");
        mNickName.Add("킬러");
        mNickName.Add("컴뱃");
        mNickName.Add("탑건");
        mNickName.Add("드래곤");
        mNickName.Add("헌터");
        mNickName.Add("몬스터");
        mNickName.Add("킹왕짱");
        mNickName.Add("동경");
        mNickName.Add("방탄");
        mNickName.Add("갓");
        mNickName.Add("세븐");
        mNickName.Add("미사일");
        mNickName.Add("토마토");
        mNickName.Add("엘프");
        mNickName.Add("사자");
        mNickName.Add("비디오");
        mNickName.Add("스타");
        mNickName.Add("시대");
        mNickName.Add("평양");
        mNickName.Add("에어");
        mNickName.Add("스페이스");
        mNickName.Add("신도림");
        mNickName.Add("히어로");
        mNickName.Add("보이");
        mNickName.Add("브레이커");
        mNickName.Add("고수");
        mNickName.Add("최강");
        mNickName.Add("수호");
        mNickName.Add("전자");
        mNickName.Add("게이머");
        mNickName.Add("검정");
        mNickName.Add("부활");
        mNickName.Add("대가리");
        mNickName.Add("트럼프");
        mNickName.Add("늑대");
        mNickName.Add("여우");
        mNickName.Add("열랩");
        mNickName.Add("솔로");
        mNickName.Add("스피드");
        mNickName.Add("황금");
        mNickName.Add("악마");
        mNickName.Add("천사");
        mNickName.Add("여신");
        mNickName.Add("컨트롤");
        mNickName.Add("신화");
        mNickName.Add("베이비");
        mNickName.Add("티아라");
        mNickName.Add("카라");
        mNickName.Add("빅뱅");
        mNickName.Add("인피니티");
        mNickName.Add("아이언");
        mNickName.Add("엑스");
        mNickName.Add("우주");
        mNickName.Add("코끼리");
        mNickName.Add("미스터");
        mNickName.Add("도깨비");
        mNickName.Add("항공");
        mNickName.Add("디펜더");
        mNickName.Add("부엉이");
        mNickName.Add("독수리");
        mNickName.Add("태풍");
        mNickName.Add("무지개");
        mNickName.Add("유니콘");
        mNickName.Add("독도");
        mNickName.Add("제주도");
        mNickName.Add("스마트");
        mNickName.Add("차이나");
        mNickName.Add("무료");
        mNickName.Add("드림");
        mNickName.Add("러블리");
        mNickName.Add("폭격");
        mNickName.Add("마법사");
        mNickName.Add("마술사");
        mNickName.Add("해결사");
        mNickName.Add("장군");
        mNickName.Add("개미");
        #region English

        // The English block begins at index 100 because exactly 100 Korean names are added above
        // it.
        mNickName.Add("carrot");
        mNickName.Add("pumpkin");
        mNickName.Add("potato");
        mNickName.Add("Seoul");
        mNickName.Add("Busan");
        mNickName.Add("Seagull");
        mNickName.Add("Tiger");
        mNickName.Add("Sinsa-dong");
        mNickName.Add("ace");
        mNickName.Add("Prince");
        mNickName.Add("Princess");
        mNickName.Add("Apgujeong");
        mNickName.Add("Korea");
        mNickName.Add("continent");
        mNickName.Add("Gwangju");
        mNickName.Add("Incheon");
        mNickName.Add("cider");
        mNickName.Add("twice");
        mNickName.Add("Bread");
        mNickName.Add("alone");
        mNickName.Add("Mapo");
        mNickName.Add("Sheriff");
        mNickName.Add("pilot");
        mNickName.Add("1945");
        mNickName.Add("killer");
        mNickName.Add("Combat");
        mNickName.Add("TopGun");
        mNickName.Add("Dragon");
        mNickName.Add("Hunter");
        mNickName.Add("monster");
        mNickName.Add("King");
        mNickName.Add("east");
        mNickName.Add("BTS");
        mNickName.Add("God");
        mNickName.Add("seven");
        mNickName.Add("missile");
        mNickName.Add("tomato");
        mNickName.Add("Elf");
        mNickName.Add("Lion");
        mNickName.Add("video");
        mNickName.Add("star");
        mNickName.Add("era");
        mNickName.Add("Pyongyang");
        mNickName.Add("air");
        mNickName.Add("space");
        mNickName.Add("Shindorim");
        mNickName.Add("hero");
        mNickName.Add("boy");
        mNickName.Add("Breaker");
        mNickName.Add("expert");
        mNickName.Add("Strongest");
        mNickName.Add("Guardian");
        mNickName.Add("Electronic");
        mNickName.Add("Gamer");
        mNickName.Add("black");
        mNickName.Add("resurrection");
        mNickName.Add("head");
        mNickName.Add("Trump");
        mNickName.Add("wolf");
        mNickName.Add("Fox");
        mNickName.Add("Heat");
        mNickName.Add("solo");
        mNickName.Add("speed");
        mNickName.Add("Gold");
        mNickName.Add("Devil");
        mNickName.Add("Angel");
        mNickName.Add("goddess");
        mNickName.Add("control");
        mNickName.Add("mythology");
        mNickName.Add("baby");
        mNickName.Add("tiara");
        mNickName.Add("Kara");
        mNickName.Add("BigBang");
        mNickName.Add("Infiniti");
        mNickName.Add("flatiron");
        mNickName.Add("X");
        mNickName.Add("space");
        mNickName.Add("elephant");
        mNickName.Add("Mister");
        mNickName.Add("Goblin");
        mNickName.Add("Airline");
        mNickName.Add("Defender");
        mNickName.Add("owl");
        mNickName.Add("Eagle");
        mNickName.Add("Typhoon");
        mNickName.Add("Rainbow");
        mNickName.Add("Unicorn");
        mNickName.Add("Dokdo");
        mNickName.Add("Island");
        mNickName.Add("smart");
        mNickName.Add("China");
        mNickName.Add("free");
        mNickName.Add("dream");
        mNickName.Add("lovely");
        mNickName.Add("bombing");
        mNickName.Add("Wizard");
        mNickName.Add("magician");
        mNickName.Add("Solver");
        mNickName.Add("General");
        mNickName.Add("ant");
        #endregion
    }
    #endregion

    /// <summary>
    /// Fills all three lists for one language; the two branches differ only in text and in the
    /// currency form of the price strings.
    /// </summary>
    public static void Set_Dialog()
    {
        // The language flag is read once here; changing GameManager.mIsKorean later does not
        // replace strings already added.
        if(GameManager.mIsKorean == true)
        {
            // Embedded \n breaks split each prompt over several lines of its text field.
            mDialog.Add("게임을 종료\n하시겠습니까?");
            mDialog.Add("게임을 재미있게 즐기고 계신가요?\n게임에 대한 평가와\n리뷰를 작성해주시겠습니까?");
            mDialog.Add("게임에 대한 평가와\n좋은 의견 주셔서 감사합니다!");
            mDialog.Add("광고 시청 후, 선택한 전투기로\n게임을 플레이 하시겠습니까?");
            mDialog.Add("게임을 포기하고\n메뉴로 이동하시겠습니까?");
            mDialog.Add("현재 레벨의 70% 상태로\n게임을 이어하시겠습니까?");
            mDialog.Add("즐거운 전투가 당신을 기다리고 있습니다! 지금 바로 전투에 참가하세요!");

            // In C# "\\" is one backslash, so each stored price begins with a single backslash
            // character before the digits.
            mCoinShopPrice.Add("\\1,100");
            mCoinShopPrice.Add("\\2,200");
            mCoinShopPrice.Add("\\3,300");
            mCoinShopPrice.Add("\\5,500");
            mCoinShopPrice.Add("\\11,000");
            mCoinShopPrice.Add("\\16,500");

            mFlightPrice.Add("\\1650");
            mFlightPrice.Add("\\1650");
        }
        else
        {
            // The English branch adds the same counts as the Korean one (seven dialog lines, six
            // shop prices and two flight prices), so indices match across languages.
            mDialog.Add("Exit the game?");
            mDialog.Add("Thanks for playing the game!\nWould you like to rate the game\nand write a review?");
            mDialog.Add("Thank you for rating the game!");
            mDialog.Add("Watch the ad and play the\nselected fighter?");
            mDialog.Add("Do you want to\ngo to the menu?");
            mDialog.Add("Continue the game with 70%\nof your current level?");
            mDialog.Add("Pleasant battle awaits you! Join the battle now!");

            mCoinShopPrice.Add("$0.99");
            mCoinShopPrice.Add("$1.99");
            mCoinShopPrice.Add("$2.49");
            mCoinShopPrice.Add("$4.49");
            mCoinShopPrice.Add("$8.99");
            mCoinShopPrice.Add("$12.99");

            mFlightPrice.Add("$1.49");
            mFlightPrice.Add("$1.49");
        }
    }

    /// <summary>
    /// Requires Set_Dialog to have run, since mDialog[i] throws when the list has fewer than six
    /// entries, and requires CachedManager.mUIDialog to hold six assigned fields.
    /// </summary>
    public static void UIChange()
    {
        // Only indices 0 to 5 are copied, so the seventh dialog line at index 6 is not written to
        // any field here; after repeated Set_Dialog calls these indices still read the first
        // block.
        for(int i = 0; i < 6; i++)
        {
            CachedManager.instance.mUIDialog[i].SetText(mDialog[i]);
        }
    }

}
