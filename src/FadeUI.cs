using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Canvas에 UI를 페이드 효과를 출력하도록 설정해주는 컨포넌트
public class FadeUI : ObjectBase
{

	[Header("활성화 시에 페이드인 효과를 시작할 것인지")]
	public bool mIsFadeInOnEnable = false;
	[Header("활성화 시에 페이드아웃 효과를 시작할 것인지")]
	public bool mIsFadeOutOnEnable = false;

	[Header("시작 시 알파값을 출력하시려면 CanvasGroup 컴포넌트를 연결해야 합니다")]
	public CanvasGroup mTargetCanvasGroup;

	[Header("시작 속도")]
	public float mFadeStartingSpeed = 1.0f;

	float m_FadeSpeed;

	System.Action m_FadeInEndAction;
	System.Action m_FadeOutEndAction;

	Coroutine m_FadeUpdateCoroutine;

	private void OnEnable()
	{
		if (mIsFadeInOnEnable)
		{
			FadeIn(null, mFadeStartingSpeed);
		}
		else if (mIsFadeOutOnEnable)
		{
			FadeOut(null, mFadeStartingSpeed);
		}
	}

	// Fade In 실행
	public void FadeIn(System.Action tFadeInEndAction = null, float tFadeSpeed = 1.0f)
	{
		// fadeIn 시에 오브젝트를 활성화 시켜, 해당 효과가 작동할 수 있도록
		if (!CachedGameObject.activeSelf)
		{
			CachedGameObject.SetActive(true);
		}

		StopFadeCoroutine();

		m_FadeInEndAction = tFadeInEndAction;
		m_FadeSpeed = tFadeSpeed;

		m_FadeUpdateCoroutine = StartCoroutine(FadeUpdate(true));
	}

	// Fade Out 실행
	public void FadeOut(System.Action tFadeOutEndAction = null, float tFadeSpeed = 1.0f)
	{
		// fadeOut 시에도 오브젝트를 활성화 시켜, 해당 효과가 작동할 수 있도록
		if (!CachedGameObject.activeSelf)
		{
			CachedGameObject.SetActive(true);
		}

		StopFadeCoroutine();

		m_FadeOutEndAction = tFadeOutEndAction;
		m_FadeSpeed = tFadeSpeed;

		m_FadeUpdateCoroutine = StartCoroutine(FadeUpdate(false));
	}

	// Fade 작업을 중단
	// Fade 작업 중에 새로운 Fade 작업을 시작해야 할 경우에 대한 대응 작업
	public void StopFadeCoroutine()
	{
		// Fade 작업 중에는 m_FadeUpdateCoroutine이 null이 아니기 때문에 
		// 이 경우에 코루틴을 중지시켜야 새로운 Fade 작업을 처리 가능
		if (m_FadeUpdateCoroutine != null)
		{
			StopCoroutine(m_FadeUpdateCoroutine);
		}

		m_FadeUpdateCoroutine = null;
	}

	// 실제 fade효과를 시간 경과에 따라 출력하는 코루틴
	IEnumerator FadeUpdate(bool tIsFadeIn)
	{
		// fadeIn 일 경우, 0에서 1로, fadeOut 일 경우, 1에서 0으로 alpha를 설정한다는 정보를 설정
		float tAlpha = tIsFadeIn ? 0 : 1;

		// 알파 값이 끝 값에 도달하지 않았으면
		while (tIsFadeIn ? tAlpha < 1.0f : tAlpha > 0.0f)
		{
			// fadeIn일 경우 1, fadeOut일 경우 -1의 값을 전 값에 누적시켜서 페이드 효과 계산
			// 누적된 값에 Time.deltatime을 계산하여, 일정한 속도에 맞게 페이드 효과가 작동하도록 해 준다.
			tAlpha += (tIsFadeIn ? 1 : -1) * Time.deltaTime * m_FadeSpeed;
			SetAlpha(tAlpha);


			yield return null;
		}

		// 반복이 종료되면 알파값을 지정해야 하는 최종값으로 다시 조정
		tAlpha = tIsFadeIn ? 1 : 0;
		SetAlpha(tAlpha);


		// fadeIn, fadeOut을 호출한 경우, EndAction을
		// 지정했을 경우 EndAction을 실행
		if (tIsFadeIn)
		{
			if (m_FadeInEndAction != null)
			{
				m_FadeInEndAction();
			}
		}
		else
		{
			if (m_FadeOutEndAction != null)
			{
				m_FadeOutEndAction();
			}
			// fadeOut 으로 완전히 사라진 경우, 오브젝트를 끔으로써 호출의 대상물이 사라짐.

			CachedGameObject.SetActive(false);
		}

	}

	public void SetAlpha(float tAlpha)
	{
		tAlpha = Mathf.Clamp(tAlpha, 0.0f, 1.0f);
		CachedCanvasGroup.alpha = tAlpha;
	}
}
