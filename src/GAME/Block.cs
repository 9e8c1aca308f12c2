/*
 * Drives one cell of the 7×7 board: it maps grid indices to local positions, picks a random
 * symbol, and plays move, drop, delete, miss, hint and symbol-swap animations through coroutines
 * and NGUI tweens. Moves update the logical x and y at once and animate afterward, calling the
 * given listener when the block lands. Deleted blocks are deactivated with their scale restored,
 * so ResetBlock can reuse them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace GAME
{
	public class Block : MonoBehaviour
	{
		#region 스테이지 크기 및 간격 상수화
		//block sprite size
		public const int IMG_SIZE_WIDTH = 94;
		public const int IMG_SIZE_HEIGHT = 94;
		//sprite term
		public const int WIDTH_TERM = 102;
		/// <summary>
		/// Cells sit 102 units apart while sprites are 94 wide, leaving an 8-unit gap.
		/// </summary>
		public const int HEIGHT_TERM = 102;
		//index order
		public const int INDEX_MIN = 0;
		public const int INDEX_MAX_X = 6;
		public const int INDEX_MAX_Y = 6;
		//length
		public const int WIDTH_CNT = INDEX_MAX_X + 1;
		public const int HEIGHT_CNT = INDEX_MAX_Y + 1;
		//start position
		public const float START_POSITION_X = -3f * WIDTH_TERM;
		public const float START_POSITION_Y = 3f * HEIGHT_TERM;
		//symbol count
		public const int SYMBOL_CNT = 4;

		//밝기 조절 블럭 색
		public static readonly Color blank_color = new Color(1f, 1f, 1f, 0f);
		#endregion

		public UISprite sprite;
		public UISprite fg;
		public TweenScale twScale;
		public TweenColor twColor;

		public List<Block> sameSymbolList;

		#region Block Prefab Setting
		public static GameObject blockPrefab;
		/// <summary>
		/// Shared by every block, so ids are unique and start at 1.
		/// </summary>
		private static int cnt = 0;

		static Block() {
			blockPrefab = Resources.Load<GameObject>("Block");
		}

		private int id;

		private int x = -1;
		/// <summary>
		/// Assigning X or Y snaps the block to the new cell at once; MoveTo animates instead.
		/// </summary>
		public int X {
			get { return x; }
			set { SetPositionX(value); }
		}

		private int y = -1;
		public int Y {
			get { return y; }
			set { SetPositionY(value); }
		}

		private SYMBOL symbol;
		public SYMBOL Symbol {
			get { return symbol; }
			set { SetSymbol(value); }
		}

		/// <summary>
		/// Relies on every item symbol coming after Item_O in SYMBOL.
		/// </summary>
		public bool IsItem {
			get { return symbol >= SYMBOL.Item_O; }
		}
		#endregion


		#region Make Block
		public static Block MakeBlock(int x, int y, Transform parent) {
			GameObject obj = Instantiate(blockPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.SetParent(parent);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;

			Block block = obj.GetComponent<Block>();

			block.X = x;
			block.Y = y;
			block.Symbol = block.RandomSymbol();
			block.id = cnt = cnt + 1;

			block.name = block.GetNameString();

			return block;
		}

		public void ResetBlock(int x, int y)
		{
			SetPosition(x, y);
			// The symbol is set before SetActive, so a block deactivated by a delete gets no swap
			// animation.
			Symbol = RandomSymbol();
			gameObject.SetActive(true);
			transform.name = GetNameString();
		}
		#endregion


		#region SetPosition
		private void SetPositionX(int x) {
			SetPosition(x, Y);
		}

		private void SetPositionY(int y) {
			SetPosition(X, y);
		}

		public void SetPosition(int x, int y) {
			this.x = x;
			this.y = y;

			transform.localPosition = GetLocalPosition(x, y);
		}

		private Vector3 GetLocalPosition(int x, int y)
		{
			Vector3 ret = Vector3.zero;
			ret.x = START_POSITION_X + (x * WIDTH_TERM);
			ret.y = START_POSITION_Y - (y * HEIGHT_TERM);

			return ret;
		}
		#endregion


		#region AboutMoving : MoveTo, Drop
		public void MoveToX(int x, BlockEventFunction endEventListener) {
			MoveTo(x, Y, endEventListener);
		}

		public void MoveToY(int y, BlockEventFunction endEventListener)
		{
			MoveTo(x, y, endEventListener);
		}

		/// <summary>
		/// rows is added to the current row, e.g. row 2 dropping 3 ends on row 5.
		/// </summary>
		public void Drop(int rows, BlockEventFunction endEventListener, float delay) {
			MoveTo(x, y + rows, endEventListener, delay);
		}

		public void Miss()
		{
			if(missLock)
				return;

			missLock = true;

			StartCoroutine(MissAnimation());

		}

		/// <summary>
		/// Blocks a second miss animation while one runs; MissAnimation clears it at the end.
		/// </summary>
		bool missLock = false;

		/// <summary>
		/// x and y change before the animation, so board lookups see the destination immediately.
		/// </summary>
		public void MoveTo(int x, int y, BlockEventFunction endEventListener, float delay = 0) {
			this.x = x;
			this.y = y;

			StartCoroutine(MoveAnimation(x, y, 0.2f, endEventListener, delay));
		}

		private static readonly float v0 = 500.0f;

		/// <summary>
		/// Fades the miss overlay in from transparent white over 0.1 s, holds, then fades it out
		/// and hides it.
		/// </summary>
		IEnumerator MissAnimation()
		{
			fg.spriteName = "block_miss";
			fg.fillAmount = 1f;
			fg.enabled = true;
			fg.color = blank_color;
			
			TweenAlpha.Begin(fg.gameObject, 0.1f, 1f);
			yield return new WaitForSeconds(0.2f);

			TweenAlpha.Begin(fg.gameObject, 0.05f, 0f);
			yield return new WaitForSeconds(0.05f);
			fg.enabled = false;


			missLock = false;
		}

		IEnumerator MoveAnimation(int x, int y, float playTime, BlockEventFunction endEventListener, float delay)
		{
			Vector3 startPosition = transform.localPosition;
			Vector3 endPosition = GetLocalPosition(x, y);

			if(delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}

			float timeCheck = 0;
			float moveDistance = Vector3.Distance(startPosition, endPosition);

			float vt = moveDistance / playTime;
			// Acceleration moves the speed from v0 toward the average speed needed to cover the
			// distance in playTime, e.g. one row: 102/0.2 = 510, so (510−500)/0.2 = 50.
			float accSpeed = (vt - v0) / playTime;

			Vector3 speedVec = (endPosition - startPosition).normalized * v0;
			Vector3 accVec = speedVec.normalized * accSpeed;

			// Steps only while the block is above its target, so sideways or upward moves go
			// straight to the snap below.
			while(timeCheck < playTime && endPosition.y < transform.localPosition.y) {
				timeCheck += Time.deltaTime;
				speedVec += accVec * Time.deltaTime;
				transform.localPosition += speedVec * Time.deltaTime;

				yield return null;
			}


			// Snaps exactly onto the cell to absorb overshoot, then notifies the listener, which
			// must not be null.
			SetPosition(x, y);
			endEventListener(this);
		}
		#endregion

		#region AboutDelete Animating
		public void Delete(float delTime)
		{
			sameSymbolList = null;
			
			StartCoroutine(DeleteAnimation(delTime));
		}

		/// <summary>
		/// Shrinks the scale linearly to zero over playTime, deactivates the object, then restores
		/// the scale so a reset block appears at full size.
		/// </summary>
		IEnumerator DeleteAnimation(float playTime) {
			Vector3 originScale = transform.localScale;
			Vector3 moveScale = -originScale / playTime;
			float timeCheck = 0;

			while(timeCheck < playTime) {
				yield return null;
				timeCheck += Time.deltaTime;
				transform.localScale += moveScale * Time.deltaTime;
			}
			gameObject.SetActive(false);


			transform.localScale = originScale;
		}
		#endregion

		private string GetNameString()
		{
			return string.Format("{3} Block({0}, {1}) : {2}", x, y, symbol.ToString(), id);
		}

		#region NewBlock Setting

		/// <summary>
		/// Item symbols use the sprite "Item" plus the symbol name. For normal symbols on an active
		/// block, the old sprite is copied to the fg overlay, which SymbolChanage drains away to
		/// reveal the new one.
		/// </summary>
		private void SetSymbol(SYMBOL newSymbol)
		{
			string name = newSymbol.ToString();

			fg.enabled = false;
			if(newSymbol >= SYMBOL.Item_O)
			{
				name = string.Format("Item{0}", name);
			}
			//처음 생성되는 블럭은 FadeIn 없음
			else if(gameObject.activeSelf)
			{
				//바꾸기 전의 이미지를 배경화면으로
				fg.spriteName = sprite.spriteName;

				//FadeOut
				StartCoroutine(SymbolChanage(0.2f));
			}

			sprite.spriteName = name;
			ResetTweenScale();

			symbol = newSymbol;
		}
		
		private IEnumerator SymbolChanage(float duration)
		{
			float time = 0f;
			
			fg.enabled = true;
			fg.color = Color.white;
			fg.fillAmount = 1f;
			
			// fillAmount falls from 1 to 0 over the duration.
			float speed = -1f / duration;
			while(time < duration)
			{
				time += Time.deltaTime;
				fg.fillAmount += speed * Time.deltaTime;
				yield return null;
			}
			
			fg.enabled = false;
		}



		/// <summary>
		/// The int overload excludes SYMBOL_CNT, so only the first four SYMBOL values are drawn.
		/// </summary>
		public SYMBOL RandomSymbol()
		{
			return (SYMBOL)UnityEngine.Random.Range(0, SYMBOL_CNT);
		}
		#endregion

		#region Hint

		/// <summary>
		/// Restarts the colour tween from its beginning each call.
		/// </summary>
		public void HintEffect()
		{
			twColor.PlayForward();
			twColor.ResetToBeginning();
			twColor.enabled = true;
		}

		public void ResetHintEffect()
		{
			ResetTweenColor();
		}
		#endregion

		#region ResetTween

		private void ResetTweenColor()
		{
			twColor.enabled = false;
			sprite.color = twColor.from;
		}

		private void ResetTweenScale()
		{
			twScale.enabled = false;
			twScale.transform.localScale = Vector3.one;
		}

		#endregion
	}
}
