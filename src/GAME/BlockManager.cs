using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GAME {

	public class BlockManager : MonoBehaviour {

		private Block[,] blocks;

		private List<Block> hintList;
		private List<Block> shownHintList;
		private bool isAbleHint;
		
		private int removeBlockCnt;
		private int feverBlockCnt;

		private ObjectPool<Block> objectPool;
		private ObjectPool<GameObject> removeFxPool;

		private EventFunction dropEndEvent;
		private List<Block> dropCheckList;
		private List<Block> shakeCheckList;

		public GameObject hideObj;
		public BlockEffectMgr effectMgr;
		public ItemEffectMgr buffItemEffect;
		public GameObject powerUpIcon;

		private Dictionary<int, int> counting;

		private List<PuzzleItem> activeItemList = new List<PuzzleItem>();
		private Dictionary<PuzzleItem, int> itemCounting = new Dictionary<PuzzleItem, int>();
		private readonly int itemMaxCnt = 14;

		private bool isUseItem;
		private PuzzleItem[] useItem;

		private bool useCopy;
		private SYMBOL copySymbol;

		public float duration = 0.5f;
		public float magnitude = 30f;
		public float speed = 10f;
		private Vector3 originalPos;


		public void Test() {
			Debug.Log("RemoveBlock : " + removeBlockCnt);
			Debug.Log("FeverBlock : " + feverBlockCnt);
		}

		public void InitBlocks() {
			this.originalPos = this.transform.localPosition;
			this.counting = new Dictionary<int, int>();
			this.blocks = new Block[Block.WIDTH_CNT, Block.HEIGHT_CNT];

			for(int i = 0; i <= Block.INDEX_MAX_X; i++)	{
				for(int j = 0; j <= Block.INDEX_MAX_Y; j++)	{
					this.blocks[i, j] = Block.MakeBlock(i, j, this.transform);
				}
			}
			this.objectPool = new ObjectPool<Block>(49, new ObjectPool<Block>.CreateFunc(MakePoolBlock), false);
			this.effectMgr.Init();
			this.hintList = new List<Block>();
			this.dropCheckList = new List<Block>();

			ComputeSameSymbolList();
			MatchingCheck();

			int itemCount = 0;
			List<PuzzleItem> useItemList = new List<PuzzleItem>();
			for(int i = 0; i < GameData.inGameData.lastUseItem.Length; i++) {
				if (GameData.inGameData.lastUseItem[i]) {
					itemCount++;
					useItemList.Add((PuzzleItem)i);
					this.itemCounting.Add((PuzzleItem)i, 0);
				}
			}
			this.useItem = new PuzzleItem[itemCount];
			useItemList.CopyTo(this.useItem);
			this.isUseItem = (itemCount > 0);
		}

		private Block MakePoolBlock() {
			Block block = Block.MakeBlock(0, -5, this.transform);
			block.gameObject.SetActive(false);
			return block;
		}

		private void ComputeSameSymbolList() {
			bool[][] isMarking = new bool[Block.WIDTH_CNT][];
			for(int i = 0; i <= Block.INDEX_MAX_X; i++) {
				isMarking[i] = new bool[Block.HEIGHT_CNT];
				for(int j = 0; j <= Block.INDEX_MAX_Y; j++) {
					if (this.blocks[i, j] == null) {
						continue;
					}
					isMarking[i][j] = false;
					this.blocks[i, j].sameSymbolList = null;
				}
			}
			this.hintList.Clear();

			for(int i = 0; i <= Block.INDEX_MAX_X; i++)	{
				for(int j = 0; j <= Block.INDEX_MAX_Y; j++)	{
					if (isMarking[i][j]) {
						continue;
					}
					if (this.blocks[i, j] == null) {
						Debug.Log(string.Format("Null : {0}, {1} ", i, j));
						continue;
					}
					List<Block> destroyList = new List<Block>();
					if (this.blocks[i, j].IsItem) {
						destroyList.Add(this.blocks[i, j]);
					} else {
						this.InfectionBlock(i, j, this.blocks[i, j].Symbol, destroyList);
					}
					if (destroyList.Count >= 3 || this.blocks[i, j].IsItem) {
						this.hintList.Add(this.blocks[i, j]);
					}
					foreach (Block item in destroyList) {
						isMarking[item.X][item.Y] = true;
						item.sameSymbolList = destroyList;
					}
				}
			}
			foreach (Block hintBlock in hintList) {
				int count = hintBlock.sameSymbolList.Count;
				if (counting.ContainsKey(count) == false) {
					counting.Add(count, 1);
				} else {
					counting[count] += 1;
				}
			}
			isAbleHint = this.hintList.Count > 0;
		}

		public void PrintCounting() {
			int[] sortKey = new int[this.counting.Count];
			this.counting.Keys.CopyTo(sortKey, 0);
			foreach(int cnt in sortKey) {
				Debug.Log(string.Format("BLOCK [{0}] : {1}", cnt, this.counting[cnt]));
			}
		}

		public void SetDropEndEventListener(EventFunction eventListener) {
			this.dropEndEvent = eventListener;
		}

		private bool InfectionBlock(int x, int y, SYMBOL symbol, List<Block> destroyList) {
			if (x < 0 || x > Block.INDEX_MAX_X || y < 0 || y > Block.INDEX_MAX_Y) {
				return false;
			}
			Block block = this.blocks[x, y];
			if (block == null) {
				return false;
			}
			if (symbol >= SYMBOL.PowerUp) {
				return false;
			}
			if (symbol != block.Symbol) {
				return false;
			}
			if (destroyList.Contains(block)) {
				return false;
			}
			destroyList.Add(block);
			this.InfectionBlock(x - 1, y, symbol, destroyList);
			this.InfectionBlock(x + 1, y, symbol, destroyList);
			this.InfectionBlock(x, y - 1, symbol, destroyList);
			this.InfectionBlock(x, y + 1, symbol, destroyList);
			return true;
		}

		public Block[,] GetBlocks() {
			return this.blocks;
		}

		public Block[] GetSpareList() {
			return this.objectPool.GetArray();
		}

		public int UseItemBlock(Block itemBlock, bool isFeverMode) {
			List<Block> removeList = new List<Block>();
			removeList.Add(itemBlock);
			switch (itemBlock.Symbol) {
			case SYMBOL.PowerUp:
				AudioManager.Instance.Play(SoundList.Instance.FX_POWER_UP);
				StopCoroutine("PowerUpEffect");
				StartCoroutine("PowerUpEffect");
				break;
			case SYMBOL.Bomb:
				AudioManager.Instance.Play(SoundList.Instance.FX_BOMB);
				SYMBOL symbol = GetMinimumSymbol();
				foreach (Block block in blocks) {
					if (block.Symbol == symbol) {
						removeList.Add(block);
					}
				}
				break;
			case SYMBOL.Copy:
				AudioManager.Instance.Play(SoundList.Instance.FX_COPY);
				this.useCopy = true;
				this.copySymbol = GetMaximumSymbol();
				foreach (Block block in blocks) {
					if (block.IsItem)
						continue;

					block.Symbol = this.copySymbol;
				}
				break;
			case SYMBOL.EasyCombo:
				AudioManager.Instance.Play(SoundList.Instance.FX_EASY_COMBO);
				break;
			}
			this.ComputeSameSymbolList();
			PuzzleItem useItem = (PuzzleItem)((int)itemBlock.Symbol - (int)SYMBOL.PowerUp);
			this.activeItemList.RemoveAll(item => {
				return item == useItem;
			});
			this.effectMgr.ItemEffect(itemBlock, removeList, isFeverMode);
			this.DestroyBlocks(removeList, isFeverMode);
			return 1;
		}

		private Dictionary<SYMBOL, int> GetBlockCount() {
			Dictionary<SYMBOL, int> cntDic = new Dictionary<SYMBOL, int>();
			foreach (Block block in blocks) {
				if (block.IsItem) {
					continue;
				}
				if (!cntDic.ContainsKey(block.Symbol)) {
					cntDic.Add(block.Symbol, 1);
				} else {
					cntDic[block.Symbol]++;
				}
			}
			return cntDic;
		}

		private SYMBOL GetMinimumSymbol() {
			Dictionary<SYMBOL, int> cntDic = GetBlockCount();
			SYMBOL resultSymbol = SYMBOL.Blue;
			int minCnt = 49;
			foreach (SYMBOL symbol in cntDic.Keys) {
				if (cntDic[symbol] < minCnt) {
					resultSymbol = symbol;
					minCnt = cntDic[symbol];
				}
			}
			return resultSymbol;
		}

		private SYMBOL GetMaximumSymbol() {
			Dictionary<SYMBOL, int> cntDic = GetBlockCount();
			SYMBOL resultSymbol = SYMBOL.Blue;
			int maxCnt = -1;
			foreach (SYMBOL symbol in cntDic.Keys) {
				if (cntDic[symbol] > maxCnt) {
					resultSymbol = symbol;
					maxCnt = cntDic[symbol];
				}
			}
			return resultSymbol;
		}

		private bool IsItemBlock() {
			if (!isUseItem || activeItemList.Count == useItem.Length) {
				return false;
			}
			int random = RandomChance.GetRandomIndex(new int[] { 10, 90 });
			return random == 0;
		}

		private SYMBOL GetRandomItemBlock() {
			List<PuzzleItem> items = new List<PuzzleItem>(this.useItem);
			foreach (PuzzleItem item in this.activeItemList) {
				items.RemoveAll(puzzleItem => {
					return puzzleItem == item;
				});
			}
			return (SYMBOL)((int)items[UnityEngine.Random.Range(0, items.Count)] + (int)SYMBOL.PowerUp);
		}

		public void MissClick(Block block) {
			foreach(Block item in block.sameSymbolList) {
				item.Miss();
			}
		}

		public int DestroyBlocks(List<Block> destroyList, bool isFeverMode = false) {
			this.isAbleHint = false;
			this.RemoveHintEffect();
			int removeCnt = destroyList.Count;
			this.removeBlockCnt += removeCnt;
			this.effectMgr.RemoveEffect(destroyList, isFeverMode);
			if (isFeverMode) {
				List<Block> temps = new List<Block>();
				foreach (Block bl in destroyList) {
					List<Block> adjoins = this.GetAdjoinBlocks(bl);
					foreach (Block adjoin in adjoins) {
						if (adjoin.IsItem) continue;
						temps.Add(adjoin);
					}
				}
				foreach (Block item in temps) {
					if (!destroyList.Contains(item)) {
						destroyList.Add(item);
					}
				}
			}
			this.feverBlockCnt += destroyList.Count - removeCnt;
			foreach (Block block in destroyList) {
				this.DestroyBlock(block, isFeverMode);
			}
			this.MakeNewBlock();
			if (this.tutoBlock == destroyList) {
				this.RestoreBlockHightlight();
				TutorialInGameMgr.Instance.BlockTouchEnd();
			}
			return destroyList.Count;
		}

		private List<Block> GetAdjoinBlocks(Block block) {
			List<Block> adjoins = new List<Block>();
			for (int i=block.X - 1; i<=block.X + 1; i++) {
				if (!this.IsOutOfIndex(i, block.Y)) {
					adjoins.Add(blocks[i, block.Y]);
				}
			}
			for (int i=block.Y - 1; i<=block.Y + 1; i++) {
				if (!this.IsOutOfIndex(block.X, i)) {
					adjoins.Add(blocks[block.X, i]);
				}
			}
			adjoins.RemoveAll(bl => {
				return bl == block;
			});
			return adjoins;
		}

		private bool IsOutOfIndex(int x, int y) {
			return (x < 0 || x > Block.INDEX_MAX_X || y < 0 || y > Block.INDEX_MAX_Y);
		}

		public void DestroyBlock(Block block, bool isFeverMode) {
			this.blocks[block.X, block.Y] = null;
			block.Delete(0.1f);
			this.objectPool.Push(block);
		}

		public void MakeNewBlock() {
			List<Block> blockList = new List<Block>();
			List<int> countList = new List<int>();
			List<Block> spareList = new List<Block>();
			this.dropCheckList.Clear();
			for(int i = 0; i <= Block.INDEX_MAX_X; i++) {
				int cnt = 0;
				for(int j = Block.INDEX_MAX_Y; j >= 0; j--) {
					if(cnt > 0 && this.blocks[i, j] != null){
						this.dropCheckList.Add(this.blocks[i, j]);
						blockList.Add(this.blocks[i, j]);
						countList.Add(cnt);
					}
					if(this.blocks[i, j] == null) {
						cnt++;
					}
				}
				if (cnt > 0) {
					for(int j = 0; j < cnt; j++) {
						Block block = this.objectPool.Pop();
						block.ResetBlock(i, -1 - j);
						blockList.Add(block);
						countList.Add(cnt);
						spareList.Add(block);
					}
				}
			}

			if (this.useCopy && spareList.Count > 0) {
				foreach (Block item in spareList) {
					item.Symbol = this.copySymbol;
				}
				this.useCopy = false;
			}
			if (this.IsItemBlock()) {
				Block randomBlock = spareList[UnityEngine.Random.Range(0, spareList.Count)];
				randomBlock.Symbol = this.GetRandomItemBlock();
				PuzzleItem selectedItem = (PuzzleItem)((int)randomBlock.Symbol - (int)SYMBOL.PowerUp);
				this.itemCounting[selectedItem]++;
				this.activeItemList.Add(selectedItem);
				if (this.itemCounting[selectedItem] >= this.itemMaxCnt) {
					PuzzleItem[] newUseItem = new PuzzleItem[this.useItem.Length - 1];
					int index = 0;
					foreach (PuzzleItem item in this.useItem) {
						if (selectedItem != item) {
							newUseItem[index++] = item;
						}
					}
					this.useItem = newUseItem;
					this.isUseItem = this.useItem.Length > 0;
				}
			}
			this.DropBlock(blockList, countList);
			this.ComputeSameSymbolList();
			this.MatchingCheck();
		}

		private void MatchingCheck() {
			if (this.hintList.Count < 2) {
				this.AddMatchingGroup();
				this.ComputeSameSymbolList();
			}
		}

		private void AddMatchingGroup() {
			Dictionary<int, List<List<Block>>> twoOrOne = new Dictionary<int, List<List<Block>>>();
			bool[,] isMarkBlocks = new bool[Block.WIDTH_CNT, Block.HEIGHT_CNT];
			twoOrOne.Add(1, new List<List<Block>>());
			twoOrOne.Add(2, new List<List<Block>>());
			for (int i = 0; i <= Block.INDEX_MAX_X; i++) {
				for (int j = 0; j <= Block.INDEX_MAX_Y; j++) {
					if (isMarkBlocks[i, j]) {
						continue;
					}
					Block block = this.blocks[i, j];
					if (block.sameSymbolList.Count < 3 && !block.IsItem) {
						twoOrOne[block.sameSymbolList.Count].Add(block.sameSymbolList);
						foreach (Block bl in block.sameSymbolList) {
							isMarkBlocks[bl.X, bl.Y] = true;
						}
					}
				}
			}
			if ((twoOrOne[2].Count + twoOrOne[1].Count) == 0) {
				return;
			}
			int key = twoOrOne[2].Count > 0 ? 2 : 1;
			List<Block> sameSymbolList = twoOrOne[key][UnityEngine.Random.Range(0, twoOrOne[key].Count)];
			Block select = sameSymbolList[UnityEngine.Random.Range(0, sameSymbolList.Count)];
			List<Block> adjoins = this.GetAdjoinBlocks(select);
			while (adjoins.Count > 0 && sameSymbolList.Count < 3) {
				Block selected = adjoins[UnityEngine.Random.Range(0, adjoins.Count)];
				if (!sameSymbolList.Contains(selected)) {
					sameSymbolList.Add(selected);
				}
				adjoins.Remove(selected);
			}
			if (sameSymbolList.Count < 3) {
				Debug.LogError("logical error");
			}
			SYMBOL symbol = sameSymbolList[UnityEngine.Random.Range(0, sameSymbolList.Count)].Symbol;
			foreach (Block block in sameSymbolList) {
				block.Symbol = symbol;
			}
		}

		private bool IsAdjoinGroup(List<Block> aGroup, List<Block> bGroup) {
			foreach (Block block in aGroup) {
				foreach (Block block2 in bGroup) {
					if (this.IsAdjoin(block, block2)) {
						return true;
					}
				}
			}
			return false;
		}

		private bool IsAdjoin(Block a, Block b) {
			return (Mathf.Abs(a.X - b.X) == 1 || Mathf.Abs(a.Y - b.Y) == 1);
		}

		private void DropBlock(List<Block> blockList, List<int> countList) {
			this.dropCheckList = blockList;
			for(int i = 0; i < blockList.Count; i++) {
				Block bl = blockList[i];
				this.blocks[bl.X, bl.Y + countList[i]] = bl;
				bl.Drop(countList[i], BlockDropListener, 50f * 0.001f);
			}
		}

		private void BlockDropListener(Block block) {
			dropCheckList.Remove(block);
			if (dropCheckList.Count == 0) {
				dropEndEvent();
			}
		}

		public void SetVisiable(bool isVisiable) {
			this.hideObj.SetActive(!isVisiable);
		}

		public List<Block> GetHintList() {
			return this.hintList;
		}

		public void ShakeBlocks() {
			List<Block> lists = new List<Block>();
			shakeCheckList = new List<Block>();
			for(int i = 0; i <= Block.INDEX_MAX_X; i++) {
				for(int j = 0; j <= Block.INDEX_MAX_Y; j++) {
					lists.Add(this.blocks[i, j]);
					shakeCheckList.Add(this.blocks[i, j]);
				}
			}
			for(int i = 0; i <= Block.INDEX_MAX_X; i++) {
				for(int j = 0; j <= Block.INDEX_MAX_Y; j++) {
					this.blocks[i, j] = lists[UnityEngine.Random.Range(0, lists.Count)];
					this.blocks[i, j].MoveTo(i, j, ShakeMoveBlock, 0f);
					lists.Remove(this.blocks[i,j]);
				}
			}
			ComputeSameSymbolList();
		}

		private void ShakeMoveBlock(Block block) {
			shakeCheckList.Remove(block);
			if (shakeCheckList.Count == 0) {
				dropEndEvent();
			}
		}

		public void ShowHint() {
			if (!isAbleHint)
				return;

			isAbleHint = false;
			this.RemoveHintEffect();
			if (hintList.Count > 0) {
				Block hint = hintList[UnityEngine.Random.Range(0, hintList.Count)];
				if (hint.IsItem) {
					shownHintList = new List<Block>();
					shownHintList.Add(hint);
				} else {
					shownHintList = hint.sameSymbolList;
				}
				foreach(Block block in shownHintList) {
					block.HintEffect();
				}
			}
		}

		private void RemoveHintEffect() {
			if (shownHintList != null) {
				foreach(Block block in shownHintList) {
					block.ResetHintEffect();
				}
				shownHintList = null;
			}
		}

		private IEnumerator PowerUpEffect() {
			float time = 0f;
			GameData.inGameData.blockItemPower = GameData.inGameData.blockPower;
			this.buffItemEffect.On();
			this.powerUpIcon.SetActive(true);
			while (time < 5f) {
				yield return new WaitForFixedUpdate();
				time += Time.fixedDeltaTime;
			}
			GameData.inGameData.blockItemPower = 0;
			this.buffItemEffect.Off();
			this.powerUpIcon.SetActive(false);
		}

		public void PlayKoong() {
			StopCoroutine("Koong");
			this.transform.localPosition = this.originalPos;
			StartCoroutine("Koong");
		}

		private IEnumerator Koong() {
			float elapsed = 0f;
			float randomStart = UnityEngine.Random.Range(-1000f, 1000f);
			while (elapsed < this.duration) {
				elapsed += Time.deltaTime;
				float percentComplete = elapsed / this.duration;
				float damper = 1f - Mathf.Clamp(2f * percentComplete - 1f, 0f, 1f);
				float alpha = randomStart + this.speed * percentComplete;
				float x = Mathf.PerlinNoise(alpha, 0f) * 2f - 1f;
				float y = Mathf.PerlinNoise(0f, alpha) * 2f - 1f;
				x *= this.magnitude * damper;
				y *= this.magnitude * damper;
				this.transform.localPosition = new Vector3(this.originalPos.x + x, this.originalPos.y + y, this.originalPos.z);
				yield return null;
			}
			this.transform.localPosition = this.originalPos;
		}

		private List<Block> tutoBlock;
		private int blockDefaultDepth;
		public List<Block> HintBlockHightlight(Transform touchMark, int hightlightDepth) {
			Block hintBlock = hintList[UnityEngine.Random.Range(0, hintList.Count)];
			this.blockDefaultDepth = hintBlock.sprite.depth;
			this.tutoBlock = hintBlock.sameSymbolList;
			Transform oldParent = touchMark.parent;
			touchMark.parent = transform;
			touchMark.localPosition = hintBlock.transform.localPosition;
			touchMark.parent = oldParent;
			foreach (Block block in hintBlock.sameSymbolList) {
				block.sprite.depth = hightlightDepth;
			}
			return hintBlock.sameSymbolList;
		}

		private void RestoreBlockHightlight() {
			if (this.tutoBlock == null) {
				return;
			}
			foreach (Block block in this.tutoBlock) {
				block.sprite.depth = this.blockDefaultDepth;
			}
			this.tutoBlock = null;
		}

		public void ShootHeart(Block block, Vector3 monPosition) {
			this.effectMgr.HeartShoot(block.transform.localPosition, monPosition);
		}

	}
}
