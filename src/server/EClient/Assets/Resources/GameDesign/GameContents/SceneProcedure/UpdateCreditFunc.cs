// 크레딧 연출 상태별 업데이트 함수 (CreditProc.m_delCreditFunc)
public delegate void UpdateCreditFunc();
