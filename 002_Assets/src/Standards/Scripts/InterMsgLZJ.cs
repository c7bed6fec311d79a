public partial class InterClient : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Sends a byte blob addressed to a named module and message id. An empty or null sysname sends
	/// nothing. Otherwise the body is written after the BuildBA header in this order: the module
	/// string, msgid, the blob length, the blob bytes, then one zero byte. array must not be null,
	/// since its Length is read before anything is sent.
	/// </summary>
	public void ByteLuaMsg( string sysname , int msgid , byte[] array  ){
		if ( string.IsNullOrEmpty( sysname ) ){
			return ;
		}
		else{

			InterMsg.ByteArray ba = BuildBA( (int)MsgDefine1.CMSG_BYTELUAMSG );

			writeString( ba , sysname ); // 模块名

			ba.writeInt( msgid ); // 消息 ID
			// The length goes ahead of the raw bytes because writeBytes adds no count of its own.
			// The reader can only find where the blob ends from this int.
			ba.writeInt( array.Length );
			ba.writeBytes( array ); // 数据

			ba.writeByte( 0 );

			SendMsg( ba );
		}
	}

	/// <summary>
	/// Encodes the message and writes it to the socket. The output is a 4-byte prefix followed by
	/// the body in scrambled form. ba2 is sized to exactly n bytes, so the prefix, the reversed
	/// words and the trailing bytes fill it with nothing left over. If the socket is null or
	/// disconnected, it returns quietly with no error event. Only an exception raised inside the
	/// try dispatches SOCKET_WRITE_ERROR.
	/// </summary>
	private void SendMsg( InterMsg.ByteArray ba ){
		int n = ba.wpos + 4;
		
		InterMsg.ByteArray ba2 = new InterMsg.ByteArray( n );

		try{
			if ( ( socket == null ) || ( !socket.Connected ) ){
				return;
			}

			// (~n) << 16 is evaluated before the OR. For n = 20 this gives 0xFFEB0014: n in the
			// low half and its complement in the high half. That split holds only while n is below
			// 65536, because above that n's upper bits are ORed into the complement half.
			int magic = n | ~n << 16;
			magic = (int)( magic ^ 0xC5F8B67F );
			
			byte b1 = (byte)( magic & 0xFF );
			byte b2 = (byte)( ( magic >> 8 ) & 0xFF );
			byte b3 = (byte)( ( magic >> 16 ) & 0xFF );
			byte b4 = (byte)( ( magic >> 24 ) & 0xFF );

			// The prefix bytes go out as the top byte first, then the low three bytes from low to
			// high. Any reader of this prefix depends on that byte order.
			ba2.writeByte( b4 );
			ba2.writeByte( b1 );
			ba2.writeByte( b2 );
			ba2.writeByte( b3 );
			
			// Whole 4-byte words are copied from the last to the first, and each is XORed with one
			// of four constants chosen by its word index modulo 4. For wpos = 10, word 1 (bytes
			// 4–7) is written before word 0 (bytes 0–3).
			for( int i = ( ba.wpos / 4 ) - 1 ; i >= 0 ; i-- ){
				ba.rpos = i * 4;
				int tmp_int = ba.readInt();

				if ( i % 4 == 0 ){
					ba2.writeInt( tmp_int ^ 0x39CDA6E8 );
				}
				else if ( i % 4 == 1 ){
					ba2.writeInt( (int)(tmp_int ^ 0xE8A9C63D) );
				}
				else if ( i % 4 == 2 ){
					ba2.writeInt( (int)(tmp_int ^ 0xA839C6ED) );
				}
				else{
					ba2.writeInt( tmp_int ^ 0x6EA3C8D9 );
				}
			}
			
			// The wpos % 4 leftover bytes are copied in forward order, because byte wpos - i is
			// read as i counts down. Each is XORed by i % 3. For wpos = 10, byte 8 uses i = 2 and
			// byte 9 uses i = 1. That gives 4 + 8 + 2 = 14 = n bytes in total.
			for( int i = ba.wpos % 4 ; i > 0 ; i-- ){
				ba.rpos = ba.wpos - i;
				int tmp_int = ba.readByte();
				
				if ( i % 3 == 0 ){
					ba2.writeByte( tmp_int ^ 0xA8 );
				}
				else if ( i % 3 == 1 ){
					ba2.writeByte( tmp_int ^ 0x3e );
				}
				else{
					ba2.writeByte( tmp_int ^ 0x73 );
				}
			}

			socket.WriteBytes( ba2.bytes );
		}
		catch{
			dispatchMsg( (int)DISPATCHMSG_TYPE.DISPATCHMSG_TYPE_SOCKETIO_ERROR, (int)ClientErrorCode.SOCKET_WRITE_ERROR, false );
		}
	}

#region for client
	/// <summary>
	/// Restores the ghost named by mBeautySrcId to the saved cloth, weapon, action and effect
	/// values. It then clears mBeautyFlag, notifies listeners and tells the server with
	/// BeautyOverReqest(1). If that ghost is no longer in the map, nothing changes, including the
	/// flag.
	/// </summary>
	private void SpringBeauty(){
		lock( mMap.mGhosts ){
			if ( mMap.mGhosts.ContainsKey( mBeautySrcId.ToString() ) ){
				InterMsg.InterGhost ig = mMap.mGhosts[ mBeautySrcId.ToString() ];
				ig.mCloth = mOldCloth;
				ig.mWeapon = mWeapon;
				ig.mClientDoAction = mClientDoAction;
				ig.mEquipEffect = mEquipef;
				mBeautyFlag = 0;
				dispatchMsg( (int)InterMsg.MsgID.MSG_NOTIFYBEAUTYEND, mBeautySrcId, false );
				BeautyOverReqest(1); //just tell server this appearance is expired.
			}
		}
	}

	/// <summary>
	/// Runs processDelayTimer under the mDelayMsg lock. DestroyTheEnd cancels the Unity Invoke
	/// scheduled under this method's name.
	/// </summary>
	private void processDelayTimerSafe(){
		lock( mDelayMsg ){
			processDelayTimer();
		}
	}

	/// <summary>
	/// Applies delayed HP and death notices whose "tttime" is already earlier than the current
	/// time, then removes them. This method takes no lock itself, so a direct call skips the
	/// mDelayMsg lock that processDelayTimerSafe holds.
	/// </summary>
	public void processDelayTimer(){
		uint cTime = getcurtime();
		bool pTag = true;

		// i advances only when an entry is kept. After RemoveRange the next entry moves into slot
		// i, so it is checked without skipping. A null entry or one not yet due stays in the list.
		for( int i = 0 ; i < mDelayMsg.Count ; ){

		var infos = (System.Collections.Generic.Dictionary<object,object>)mDelayMsg[i];

		// int compared with uint promotes both to long, so a negative "tttime" is always treated
		// as due.
		if (infos != null && (int)infos["tttime"] < cTime )
		{
			pTag = true;
			switch((int)infos["msgid"])
				{
					case (int)InterMsg.MsgID.MSG_NOTIFYHPMPCHANGE:
						{
							string srcid = infos["srcid"].ToString();

							lock( mMap.mGhosts ){
								if( mMap.mGhosts.ContainsKey( srcid ) ){
									// For damage, newhp is applied only if it lowers the current
									// HP. Otherwise newhp is rewritten as current + change and the
									// ghost is left alone. Example: HP 80 with newhp 90 and change
									// -10 gives a dispatched newhp of 70, and the ghost keeps 80.
									// A dead ghost is pinned at 0.
									if((int)infos["change"]<0){
										if((int)infos["newhp"]<mMap.mGhosts[srcid].mHp){
											mMap.mGhosts[ srcid ].mHp = (int)infos["newhp"];
											if(mMap.mGhosts[ srcid ].mDead!=0){
												mMap.mGhosts[ srcid ].mHp=0;
											}
										}else{
											infos["newhp"]= mMap.mGhosts[srcid].mHp+(int)infos["change"];
										}
									}
									else{
										mMap.mGhosts[ srcid ].mHp = (int)infos["newhp"];
										if(mMap.mGhosts[ srcid ].mDead!=0){
											mMap.mGhosts[ srcid ].mHp=0;
										}
									}
								}
							}

							freshHPMP();
							
							// Negative HP is clamped only after freshHPMP has run, so freshHPMP
							// can still see the negative value.
							lock( mMap.mGhosts ){
								if( mMap.mGhosts.ContainsKey( srcid )  &&  mMap.mGhosts[ srcid ].mHp < 0 ){
									mMap.mGhosts[ srcid ].mHp = 0;
								}
							}

							if ( pTag ){
								dispatchMsg( (int)InterMsg.MsgID.MSG_NOTIFYHPMPCHANGE , infos , false );
							}
						}
						break;
					case (int)InterMsg.MsgID.MSG_NOTIFYCOUNTDEATH:
						{
							// "change" is set before the lookup so that the dispatched payload has
							// it even when the ghost is unknown. For a known ghost with HP 35 it
							// becomes -35, HP drops to 0 and the ghost is marked dead.
							infos["change"] = 0;
							string srcid = infos["srcid"].ToString();
							lock( mMap.mGhosts ){
								if( mMap.mGhosts.ContainsKey( srcid ) ){
									infos["change"]=-mMap.mGhosts[ srcid ].mHp;
									mMap.mGhosts[ srcid ].mHp = 0;
									mMap.mGhosts[ srcid ].mDead = 1;
								}
							}
							dispatchMsg( (int)InterMsg.MsgID.MSG_NOTIFYCOUNTDEATH , infos, false );
						}
						break;
				}
				// Every due entry is removed, including ones whose msgid matches neither case.
				// Those are dropped without being dispatched.
				mDelayMsg.RemoveRange( i,1 );
			}
			else{
				i++;
			}
		}
	}
#endregion

	/// <summary>
	/// Once socket is null, SendMsg and Ping return without sending anything.
	/// </summary>
	public void Closed (){
		if ( socket != null ){
			socket.Close();
		}
		
		socket = null;
	}

	/// <summary>
	/// Tear-down order: close the socket, stop the delayed-message timer, drop the character and
	/// map references, then broadcast MSG_DISCONNECT.
	/// </summary>
	public void DestroyTheEnd(){
		Closed();
		CancelInvoke( "processDelayTimerSafe" );

		mMainCharacter = null;
		mMap = null;
		ZalvaNo.MsgDispatch.SendMsg( NetMsg.MSG_DISCONNECT ,null , false );
	}

	public void Ping( System.Object source = null, System.Object e = null ){
		mPingTick = getcurtime();

		// The counter is not reset in this method. Once it passes 30, every later Ping dispatches
		// the timeout error again, and the ping is still sent afterwards.
		mPingWatchDog++;
		if ( mPingWatchDog > 30 ){
			dispatchMsg( (int)DISPATCHMSG_TYPE.DISPATCHMSG_TYPE_SOCKETIO_ERROR, (int)ClientErrorCode.RECVMSG_OVERTIME_ERROR, false );
		}

		InterMsg.ByteArray ba = BuildBA( (int)InterMsg.MsgID.MSG_PING );
		SendMsg( ba );
	}
	
	/// <summary>
	/// Reads two ints, then the text, in that order. The arrival tick is stored next to
	/// mChinaLimitTime, and only the text is dispatched.
	/// </summary>
	private void netNotifyChinaLimitLv(InterMsg.ByteArray msg)
	{
		mChinaLimitLv = msg.readInt();
		mChinaLimitTime = msg.readInt();
		string chatMsg = readString(msg);
		mChinaLimitTimeTick = getcurtime();
		dispatchMsg((int)MsgDefine1.MSG_CHINALIMITLV, chatMsg, false);
	}
	
	/// <summary>
	/// Same restore as the parameterless SpringBeauty. This overload also cancels the pending
	/// "SpringBeauty" Invoke, but only when the ghost was found.
	/// </summary>
	private void SpringBeauty (System.Object source, System.Object e){
		lock( mMap.mGhosts ){
			if ( mMap.mGhosts.ContainsKey( mBeautySrcId.ToString() ) ){
				InterMsg.InterGhost ig = mMap.mGhosts[ mBeautySrcId.ToString() ];
				ig.mCloth = mOldCloth;
				ig.mWeapon = mWeapon;
				ig.mClientDoAction = mClientDoAction;
				ig.mEquipEffect = mEquipef;
				mBeautyFlag = 0;
				dispatchMsg( (int)InterMsg.MsgID.MSG_NOTIFYBEAUTYEND, mBeautySrcId, false );
				BeautyOverReqest(1); //just tell server this appearance is expired.
				CancelInvoke( "SpringBeauty" );
			}
		}	
	}

	/// <summary>
	/// Updates the locked-window state. Three ints are always read first, into "flag", "num" and
	/// "texiao". "num" window ids follow. How "windownid" changes depends on flag, and a
	/// button-lock event is dispatched after the lock is released.
	/// </summary>
	private void netNotifyEnableWindow (InterMsg.ByteArray msg){
		lock( mEnable_Window ){
			
			if (mEnable_Window.ContainsKey("flag"))
			{
				mEnable_Window["flag"] = msg.readInt();
			}
			else
			{
				mEnable_Window.Add("flag", msg.readInt());
			}
			
			if (mEnable_Window.ContainsKey("num"))
			{
				mEnable_Window["num"] = msg.readInt();
			}
			else
			{
				mEnable_Window.Add("num", msg.readInt());
			}
			
			if (mEnable_Window.ContainsKey("texiao"))
			{
				mEnable_Window["texiao"] = msg.readInt();
			}
			else
			{
				mEnable_Window.Add("texiao", msg.readInt());
			}
			
			System.Collections.Generic.List<int> nowwindownid = new System.Collections.Generic.List<int>();
			
			// With flag 1, the id list is replaced by exactly the ids in this message.
			if ( (int)mEnable_Window["flag"] == 1)
			{	
				for ( int i = 0; i < (int)mEnable_Window["num"]; i++ )
				{
					int tempNoUsebleWindowID = msg.readInt();
					nowwindownid.Add(tempNoUsebleWindowID);
				}
			}
			else if ( (int)mEnable_Window["flag"] == 0)
			{
				//检查flag为0,而nowwindow为空的异常问题
				if (mEnable_Window.ContainsKey("windownid"))
				{
					nowwindownid = (System.Collections.Generic.List<int>)mEnable_Window["windownid"];
					for ( int i = 0; i < (int)mEnable_Window["num"]; i++ )
					{
						int tempUsebleWindowID = msg.readInt();
						// notExisted is set to true when the id is already in the list, and that
						// is the case that leads to removal.
						bool notExisted = false;
						for ( int j = 0; j < nowwindownid.Count; j++ )
						{
							if ( nowwindownid[j] == tempUsebleWindowID )
							{
								notExisted = true;
								break;
							}
						}
						if ( notExisted )
						{
							for ( int j = 0; j < nowwindownid.Count; j++ )
							{
								if ( nowwindownid[j] == tempUsebleWindowID )
								{
									nowwindownid.Remove(tempUsebleWindowID);
									break;
								}
							}
						}
						else
						{
							nowwindownid.Add(tempUsebleWindowID);
						}
					}
				}
				else
				{
					// With no stored list yet, an empty one is registered first, so every id in
					// this message is added.
					mEnable_Window.Add("windownid", nowwindownid);
					nowwindownid = (System.Collections.Generic.List<int>)mEnable_Window["windownid"];
					
					for ( int i = 0; i < (int)mEnable_Window["num"]; i++ )
					{
						int tempUsebleWindowID = msg.readInt();
						bool notExisted = false;
						for ( int j = 0; j < nowwindownid.Count; j++ )
						{
							if ( nowwindownid[j] == tempUsebleWindowID )
							{
								notExisted = true;
								break;
							}
						}
						if ( notExisted )
						{
							for ( int j = 0; j < nowwindownid.Count; j++ )
							{
								if ( nowwindownid[j] == tempUsebleWindowID )
								{
									nowwindownid.Remove(tempUsebleWindowID);
									break;
								}
							}
						}
						else
						{
							nowwindownid.Add(tempUsebleWindowID);
						}
					}
				}
			}
			
			// Any flag other than 0 or 1 reads no ids and stores a new empty list here.
			if ( mEnable_Window.ContainsKey("windownid") )
			{
				mEnable_Window["windownid"] = nowwindownid;
			}
			else
			{
				mEnable_Window.Add("windownid",nowwindownid);
			}
		}
		dispatchMsg( (int)MsgDefine1.MSG_BUTTONLOCK , null , false );
	}

	/// <summary>
	/// Maps an upgrade count to an entry of mStrongData, offset by mUpstoneSuitSetMinLevel, and
	/// scales it by 1/10000. Example: a minimum of 5, a count of 7 and mStrongData[2] = 2500 give
	/// 0.25. Counts below the minimum or past the end of the data return 0.
	/// </summary>
	public float GetCompleteUpgradePercent(int upgradeCount) {
		float value = 0f;
		if(upgradeCount >= mUpstoneSuitSetMinLevel && mStrongData.Count > (upgradeCount - mUpstoneSuitSetMinLevel)) {
			value = mStrongData[upgradeCount - mUpstoneSuitSetMinLevel]/10000f;
		}

		return value;
	}

	
	private void netNotifyItemStrongInfo(InterMsg.ByteArray msg){
		string tmpDesp = readString( msg );
		
		// "a,b;c,d" becomes a list of two string arrays, {a, b} and {c, d}. An empty string still
		// yields one entry holding a single empty string.
		string[] msgArray = tmpDesp.Split(';');
		System.Collections.Generic.List<System.Object> stringDesp = new System.Collections.Generic.List<System.Object>();
		for(int i = 0; i < msgArray.Length; ++i) {
			stringDesp.Add(msgArray[i].Split(','));
		}
		var infos = new System.Collections.Generic.Dictionary<object,object>();
		infos.Add("info", stringDesp );
		dispatchMsg( (int)MsgDefine1.MSG_NOTIFYITEMSTRONGINFO , infos, false );
	}

	private void netNotifyGemFusionInfo (InterMsg.ByteArray msg){
		string tmpDesp = readString( msg );
		
		// Same split as netNotifyItemStrongInfo: ';' separates entries and ',' separates the
		// fields inside each entry.
		string[] msgArray = tmpDesp.Split(';');
		System.Collections.Generic.List<System.Object> stringDesp = new System.Collections.Generic.List<System.Object>();
		for(int i = 0; i < msgArray.Length; ++i) {
			stringDesp.Add(msgArray[i].Split(','));
		}
		var infos = new System.Collections.Generic.Dictionary<object,object>();
		infos.Add("info", stringDesp );
		dispatchMsg( (int)MsgDefine1.MSG_NOTIFYGEMFUSIONINFO , infos, false );
	}

	private void netNotifyShowGiftList( InterMsg.ByteArray msg ){
		var infos = new System.Collections.Generic.Dictionary<object,object>();
		int type = msg.readInt();
		string itemname = readString( msg );
		int stat = msg.readInt();
		// GetItemDesp is called for each comma-separated name before the dispatch, but the payload
		// keeps the unsplit string.
		string[] splitname = itemname.Split(',');

		for( int i=0 ; i<splitname.Length; ++i ){
			GetItemDesp(0,splitname[i],1);
		}

		infos.Add( "type" , type );
		infos.Add( "itemname" , itemname );
		infos.Add( "stat" , stat );

		dispatchMsg( (int)ClientMsgID.MSG_SHOWGIFTITEM , infos , false );
	}

	/// <summary>
	/// Reads 26 ints in a fixed order. The order must match the sender exactly, because a missing
	/// or extra read shifts every later field.
	/// </summary>
	private void netNotifyGameParam( InterMsg.ByteArray msg ){
		mMaxMagicAnti =msg.readInt();
		mWalkSpeedWarriorClientParam = msg.readInt();
		mStandRelivePrice = msg.readInt();
		mChartOpenLimitLevel = msg.readInt();
		mAddDepotPrice = msg.readInt();
		mGemStoneFusionNum = msg.readInt();
		mUpStoneMaxLevel = msg.readInt();
		mGemStoneMaxLevel = msg.readInt();
		mGemStoneDebrislType = msg.readInt();
		mGemStoneTypeMax = msg.readInt();
		mFusionPriorityBindFlag = msg.readInt();
		mDieDropBagProb = msg.readInt();
		mDieDropLoadProb = msg.readInt();
		mDirectFlyPrice = msg.readInt();
		mProtectItemPrice = msg.readInt();
		mProtectItemProbMax = msg.readInt();
		mProtectItemProb = msg.readInt();
		mProtectItemAdd = msg.readInt();
		mPlayerNameHeight = msg.readInt();
		mNpcNameHeight = msg.readInt();
		mUpstoneSuitSetMinLevel = msg.readInt();
		mTradeLimitVcoinDay = msg.readInt();
		mUpStoneFusionNum = msg.readInt();
		mFeatherFusionNum = msg.readInt();
		mFeatherMaxLevel = msg.readInt();
		mMaxWarEmailNum = msg.readInt();
	}

	/// <summary>
	/// Reads 31 ints into named keys in wire order. The achievement attribute dictionary is
	/// replaced as a whole, not merged.
	/// </summary>
	private void netNotifyAchSysAttrib( InterMsg.ByteArray mMsg ){
		var list=new System.Collections.Generic.Dictionary<object,object>();
		list.Add( "maxhp" , mMsg.readInt() );
		list.Add( "maxmp" , mMsg.readInt() );
		list.Add( "ac" , mMsg.readInt() );
		list.Add( "maxac" , mMsg.readInt() );
		list.Add( "mac" , mMsg.readInt() );
		list.Add( "maxmac" , mMsg.readInt() );
		list.Add( "dc" , mMsg.readInt() );
		list.Add( "maxdc" , mMsg.readInt() );
		list.Add( "mc" , mMsg.readInt() );
		list.Add( "maxmc" , mMsg.readInt() );
		list.Add( "sc" , mMsg.readInt() );
		list.Add( "maxsc" , mMsg.readInt() );
		list.Add( "accuracy" , mMsg.readInt() );
		list.Add( "dodge" , mMsg.readInt() );
		list.Add( "crit" , mMsg.readInt() );
		list.Add( "luck" , mMsg.readInt() );
		list.Add( "antipalsy" , mMsg.readInt() );
		list.Add( "xixueprob" , mMsg.readInt() );
		list.Add( "xixuepres" , mMsg.readInt() );
		list.Add( "hp_pres" , mMsg.readInt() );
		list.Add( "mp_pres" , mMsg.readInt() );
		list.Add( "ac_pres" , mMsg.readInt() );
		list.Add( "acmax_pres" , mMsg.readInt() );
		list.Add( "mac_pres" , mMsg.readInt() );
		list.Add( "macmax_pres" , mMsg.readInt() );
		list.Add( "dc_pres" , mMsg.readInt() );
		list.Add( "dcmax_pres" , mMsg.readInt() );
		list.Add( "mc_pres" , mMsg.readInt() );
		list.Add( "mcmax_pres" , mMsg.readInt() );
		list.Add( "sc_pres" , mMsg.readInt() );
		list.Add( "scmax_pres" , mMsg.readInt() );

		lock( mMainCharacter.mAchAttrib ){
			mMainCharacter.mAchAttrib = list;
		}
		
	}

	/// <summary>
	/// A state of zero or more inserts or replaces the achievement and dispatches it. A negative
	/// state removes it without any event.
	/// </summary>
	private void netNotifyAchieveChange( InterMsg.ByteArray mMsg ){
		int id = mMsg.readInt();
		int state = mMsg.readInt();
		int exp = mMsg.readInt();
		int flag = mMsg.readInt();
		
		lock( mMainCharacter.mAchList ){
			
			if( state >= 0 ){
				var getAchievement=new System.Collections.Generic.Dictionary<object,object>();
				getAchievement.Add( "id" , id );
				getAchievement.Add( "state" , state );
				getAchievement.Add( "exp" , exp );
				getAchievement.Add( "flag" , flag );
				int showflag = 0;
				// showflag is 1 only when flag is not 1, bit 1 of state is set and bit 2 is clear.
				// State 1 gives 1. State 3 has bit 2 set and gives 0.
				if ( ( flag != 1 ) && ( CheckBinary( state, 1 ) ) && ( !CheckBinary( state,2 ) ) ){
					showflag = 1;
				}
				getAchievement.Add( "showflag" , showflag );
				
				if( mMainCharacter.mAchList.ContainsKey( id ) ){
					mMainCharacter.mAchList[ id ] = getAchievement;
				}
				else{
					mMainCharacter.mAchList.Add( id , getAchievement );
				}
				dispatchMsg( (int)ClientMsgID.MSG_ACHIEVECHANGE , getAchievement , false );
				
			}
			else{
				if( mMainCharacter.mAchList.ContainsKey( id ) ){
					mMainCharacter.mAchList.Remove( id );
				}
			}
		}
		
	}

	/// <summary>
	/// Reads the ghost id and then four shorts. Titles are stored only on a known ghost, but the
	/// event is dispatched either way.
	/// </summary>
	private void netNotifyTitleUsed( InterMsg.ByteArray mMsg ){
		uint id=mMsg.readUnsignedInt();
		short[] titles = new short[]{ 0,0,0,0 };
		titles[0] = (short)mMsg.readShort();
		titles[1] = (short)mMsg.readShort();
		titles[2] = (short)mMsg.readShort();
		titles[3] = (short)mMsg.readShort();
		lock( mMap.mGhosts ){
			if(mMap.mGhosts.ContainsKey(id.ToString())){
				InterMsg.InterGhost getGhost = mMap.mGhosts[ id.ToString() ];
				getGhost.mUsedTitles = titles;
			}
		}
		dispatchMsg( (int)MsgDefine1.MSG_USEDTITLE , id , false );
	}

	private void netNotifyTitleChange( InterMsg.ByteArray mMsg ){
		int id = mMsg.readInt();
		int state = mMsg.readInt();
		int exptime = mMsg.readInt();
		int flag = mMsg.readInt();
		
		var getTitle=new System.Collections.Generic.Dictionary<object,object>();
		getTitle.Add( "id" , id );
		getTitle.Add( "state" , state );
		getTitle.Add( "exptime" , exptime );
		getTitle.Add( "flag" , flag );
		int showflag = 0;
		// showflag is worked out before the insert, so it marks a title that was not yet in
		// mTitleDic, unless flag is 1.
		if ( ( flag != 1 ) && ( !mMainCharacter.mTitleDic.ContainsKey( id ) ) ){
			showflag = 1;
		}
		getTitle.Add( "showflag" , showflag );
		
		if ( mMainCharacter.mTitleDic.ContainsKey( id ) ){
			mMainCharacter.mTitleDic[ id ] =  getTitle;
		}
		else{
			mMainCharacter.mTitleDic.Add( id , getTitle );
		}
		
		dispatchMsg( (int)MsgDefine1.MSG_TITLECHANGE , getTitle , false );
	}

	/// <summary>
	/// Uses the same 31-int layout as netNotifyAchSysAttrib and replaces the title attribute
	/// dictionary whole.
	/// </summary>
	private void netNotifyTitleSysAttributeChange(InterMsg.ByteArray mMsg){
		var mtitleAttributeDic = new System.Collections.Generic.Dictionary<object,object>();

		mtitleAttributeDic.Add( "maxhp" , mMsg.readInt() );
		mtitleAttributeDic.Add( "maxmp" , mMsg.readInt() );
		mtitleAttributeDic.Add( "ac" , mMsg.readInt() );
		mtitleAttributeDic.Add( "maxac" , mMsg.readInt() );
		mtitleAttributeDic.Add( "mac" , mMsg.readInt() );
		mtitleAttributeDic.Add( "maxmac" , mMsg.readInt() );
		mtitleAttributeDic.Add( "dc" , mMsg.readInt() );
		mtitleAttributeDic.Add( "maxdc" , mMsg.readInt() );
		mtitleAttributeDic.Add( "mc" , mMsg.readInt() );
		mtitleAttributeDic.Add( "maxmc" , mMsg.readInt() );
		mtitleAttributeDic.Add( "sc" , mMsg.readInt() );
		mtitleAttributeDic.Add( "maxsc" , mMsg.readInt() );
		mtitleAttributeDic.Add( "accuracy" , mMsg.readInt() );
		mtitleAttributeDic.Add( "dodge" , mMsg.readInt() );
		mtitleAttributeDic.Add( "crit" , mMsg.readInt() );
		mtitleAttributeDic.Add( "luck" , mMsg.readInt() );
		mtitleAttributeDic.Add( "antipalsy" , mMsg.readInt() );
		mtitleAttributeDic.Add( "xixueprob" , mMsg.readInt() );
		mtitleAttributeDic.Add( "xixuepres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "hp_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "mp_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "ac_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "acmax_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "mac_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "macmax_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "dc_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "dcmax_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "mc_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "mcmax_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "sc_pres" , mMsg.readInt() );
		mtitleAttributeDic.Add( "scmax_pres" , mMsg.readInt() );
			
		mMainCharacter.mTitleAttributeDic=mtitleAttributeDic;
	}

	/// <summary>
	/// Creates or updates a ghost from one fixed field sequence, which both branches read
	/// identically, and removes its id from mMap.mRemoveGhosts. The lock on mRemoveGhosts is taken
	/// while mGhosts is held, so any other code that takes both locks must take them in this same
	/// order.
	/// </summary>
	private void netNotifyMapMeet( InterMsg.ByteArray mMsg ){

		InterMsg.InterGhost getG;
		uint mid = mMsg.readUnsignedInt();
		lock( mMap.mGhosts ){
			if ( mMap.mGhosts.ContainsKey( mid.ToString() ) ){
				getG=mMap.mGhosts[ mid.ToString() ];
				getG.mID = mid;
				getG.mType = mMsg.readInt();
				getG.mName = readString( mMsg);
				getG.mCloth = mMsg.readInt();
				getG.mWeapon = mMsg.readInt();
				getG.mHair = mMsg.readInt();
				getG.mWing = mMsg.readInt();
				getG.mX=mMsg.readInt();
				getG.mY = mMsg.readInt();
				getG.mDir = mMsg.readInt();
				getG.mHp = mMsg.readInt();
				getG.mMaxHp = mMsg.readInt();
				getG.mShowFlags = mMsg.readInt();
				getG.mClientDoAction = mMsg.readInt();
				getG.mEquipEffect = mMsg.readInt();
				getG.mNameHeight = mMsg.readInt();

				if (getG.mCloth > 100000000 && getG.mType == (int)InterMsg.GhostType.TYPE_PLAYER ) { // mars face
					getG.mIsMars = true;
				}

				// A cloth value above 100000000 is a packed code and is unpacked by
				// MapMeetSpecialHander. mIsMars is set only for TYPE_PLAYER.
				if (getG.mCloth > 100000000) {
					getG = MapMeetSpecialHander(getG);
				}

				mMap.mGhosts[ getG.mID.ToString() ] = getG;
				lock( mMap.mRemoveGhosts ){
					mMap.mRemoveGhosts.Remove( getG.mID.ToString() );
				}
			}
			else{
				getG=new InterMsg.InterGhost();
				getG.mID = mid;			
				getG.mType = mMsg.readInt();
				getG.mName = readString( mMsg);
				getG.mCloth = mMsg.readInt();
				getG.mWeapon = mMsg.readInt();
				getG.mHair = mMsg.readInt();
				getG.mWing = mMsg.readInt();
				getG.mX=mMsg.readInt();
				getG.mY = mMsg.readInt();
				getG.mDir = mMsg.readInt();
				getG.mHp = mMsg.readInt();
				getG.mMaxHp = mMsg.readInt();
				getG.mShowFlags = mMsg.readInt();
				getG.mClientDoAction = mMsg.readInt();
				getG.mEquipEffect = mMsg.readInt();
				getG.mNameHeight = mMsg.readInt();

				if(getG.mCloth > 100000000 && getG.mType == (int)InterMsg.GhostType.TYPE_PLAYER ) {
					getG.mIsMars = true;
				}

				if (getG.mCloth > 100000000) {
					getG = MapMeetSpecialHander(getG);
				}

				mMap.mGhosts.Add( getG.mID.ToString() , getG );
				lock( mMap.mRemoveGhosts ){
					mMap.mRemoveGhosts.Remove( getG.mID.ToString() );
				}
				
			}
		}
		
		dispatchMsg( (int)ClientMsgID.MSG_MAPMEET ,getG , false );
	}

	/// <summary>
	/// For an item id found in mItemDesp2, the ghost gets that item's resource id. For an unknown
	/// id, the ghost keeps its current value and the item id is saved in mSaveClothItemID or
	/// mSaveWeaponItemID instead.
	/// </summary>
	private void SetIGClothAndWeapon(InterMsg.InterGhost ig, int clothItemID, int weaponItemID) {
		if(mItemDesp2.ContainsKey(clothItemID))
		{
			ig.mCloth = mItemDesp2[clothItemID].mResourceID;
		}
		else
		{
			ig.mSaveClothItemID = clothItemID;
		}
		
		if(mItemDesp2.ContainsKey(weaponItemID))
		{
			ig.mWeapon = mItemDesp2[weaponItemID].mResourceID;
		}
		else
		{
			ig.mSaveWeaponItemID = weaponItemID;
		}
	}

	/// <summary>
	/// Unpacks mCloth as decimal digits. Digit 0 sets job and gender (even digits 2, 4 and 6 also
	/// set rareLevel to 5000). Digit 1 picks the model case, digits 2–4 give youhuaLevel, 5–6 the
	/// wing and 7–8 the mount. At least 9 digits are required, and a 10th digit is ignored. Example
	/// 212005030: job 100, gender 201, youhua 200, wing 50, mount 30, cloth item 35200, weapon item
	/// 20200.
	/// </summary>
	private InterMsg.InterGhost MapMeetSpecialHander(InterMsg.InterGhost ig) {
		int QiangHuaLevel = 0;
		int rareLevel = 0;
		int youhuaLevel = 0;

		ig.mSpecialMonster = true;
		switch ( ig.mCloth.ToString().Substring(0, 1) ) {
		case "1":
			ig.mGhostJob = 100;
			ig.mGhostGender = 200;
			break;
		case "2":
			ig.mGhostJob = 100;
			ig.mGhostGender = 201;
			rareLevel = 5000;
			break;
		case "3":
			ig.mGhostJob = 101;
			ig.mGhostGender = 200;
			break;
		case "4":
			ig.mGhostJob = 101;
			ig.mGhostGender = 201;
			rareLevel = 5000;
			break;
		case "5":
			ig.mGhostJob = 102;
			ig.mGhostGender = 200;
			break;
		case "6":
			ig.mGhostJob = 102;
			ig.mGhostGender = 201;
			rareLevel = 5000;
			break;
		// A leading digit of 7, 8 or 9 leaves job and gender unchanged and rareLevel at 0.
		default:
			break;
		}
		string zsModel = ig.mCloth.ToString().Substring(1, 1);
		string zbModel = ig.mCloth.ToString().Substring(2, 3);
		
		int.TryParse(zbModel, out youhuaLevel);
		
		int.TryParse(ig.mCloth.ToString().Substring(5, 2), out ig.mWing);
		int.TryParse(ig.mCloth.ToString().Substring(7, 2), out ig.mMount);

		// QiangHuaLevel stays 0 in this method, so cases 0 and 1 produce the same ids, as do cases
		// 3 and 4. Cases 2 and 4 also set mZhanShenSpecial. A digit from 5 to 9 leaves cloth and
		// weapon as they are.
		switch (zsModel) {
		case "0": //无站神
			int saveclotnid0 = 30000 + rareLevel + youhuaLevel;
			int saveweaponid0 = 20000 + QiangHuaLevel + youhuaLevel;
			SetIGClothAndWeapon(ig, saveclotnid0, saveweaponid0);
			break;
		case "1": //扔特性，就是定制
			int saveclotnid = 30000 + QiangHuaLevel + rareLevel + youhuaLevel;
			int saveweaponid = 20000 + QiangHuaLevel + youhuaLevel;
			SetIGClothAndWeapon(ig, saveclotnid, saveweaponid);
			break;
		case "2": //站神不发光
			int saveclotnid2 = 30000 + QiangHuaLevel + rareLevel + youhuaLevel;
			int saveweaponid2 = 20000 + QiangHuaLevel + youhuaLevel;
			SetIGClothAndWeapon(ig, saveclotnid2, saveweaponid2);
			ig.mZhanShenSpecial = 1;
			break;
		case "3": //站神发光
			int saveclotnid3 = 430000 + QiangHuaLevel + rareLevel + youhuaLevel;
			int saveweaponid3 = 420000 + QiangHuaLevel + youhuaLevel;
			SetIGClothAndWeapon(ig, saveclotnid3, saveweaponid3);
			break;
		case "4": //站神定制
			int saveclotnid4 = 430000 + QiangHuaLevel + rareLevel + youhuaLevel;
			int saveweaponid4 = 420000 + QiangHuaLevel + youhuaLevel;
			SetIGClothAndWeapon(ig, saveclotnid4, saveweaponid4);
			ig.mZhanShenSpecial = 1;
			break;
		default:
			break;
		}
		return ig;
	}


	/// <summary>
	/// Tests a bit by position counted from the right, starting at 1, using the base-2 string.
	/// Positions beyond the string's length count as 0. Negative values give the full 32-character
	/// two's-complement string. rightPosition must be at least 1.
	/// </summary>
	private bool CheckBinary(int intFlag,int rightPosition){
		string binary = System.Convert.ToString( intFlag , 2 );
		if ( binary.Length < rightPosition ){
			return false;
		}
		else{
			if ( binary[ binary.Length-rightPosition ] == '1' ){
				return true;
			}
			else{
				return false;
			}
		}
	}	
	
	private void netNotifyVipInfo( InterMsg.ByteArray msg ){
		var infos=new System.Collections.Generic.Dictionary<object,object>();
		infos.Add( "level" , msg.readInt() );
		infos.Add( "nextreq" , msg.readInt() ); // 下级 VIP 所需 VCOIN
		infos.Add( "levelreq" , msg.readInt() ); // 本级 VIP 所需 VCOIN
		infos.Add( "desp" , readString( msg ) );
		dispatchMsg( (int)ClientMsgID.MSG_NOTIFYVIPINFO , infos , false );
	}

	private void netNotifyVipDrawStatus(InterMsg.ByteArray msg){
		var infos=new System.Collections.Generic.Dictionary<object,object>();
		infos.Add( "draw" , msg.readInt() );
		dispatchMsg( (int)ClientMsgID.MSG_NOTIFYVIPDRAWSTATUS , infos , false );
	}

	private void netNotifyIfVip( InterMsg.ByteArray msg ){
		var infos=new System.Collections.Generic.Dictionary<object,object>();
		infos.Add( "level" , msg.readInt() );
		dispatchMsg( (int)ClientMsgID.MSG_NOTIFYVIPLEVEL , infos , false );
	}

	
	private void netNotifyHaveNoVipProps( InterMsg.ByteArray msg ){
		var infos=new System.Collections.Generic.Dictionary<object,object>();
		infos.Add( "havevipprop" , msg.readInt() );
		dispatchMsg( (int)ClientMsgID.MSG_NOTIFYHAVENOVIPPROP , infos , false );
	}

	private void netNotifyGotoEnd( InterMsg.ByteArray msg ){
		string ss=readString( msg );
	}
	
	private void netNotifyFreeDirectFly( InterMsg.ByteArray msg ){
		mFreeDirectFly = msg.readInt();
	}

	private void netNotifyListTalkList( InterMsg.ByteArray msg ){
		string tmp = readString( msg );
		dispatchMsg( (int)ClientMsgID.MSG_LISTTALKLIST , tmp , false );
	}

	private void netNotifyListTalkContent( InterMsg.ByteArray msg ){
		string tmp = readString( msg );
		dispatchMsg( (int)ClientMsgID.MSG_LISTTALKCONTENT , tmp , false );
	}

	private void netNotifyListTalkTitle( InterMsg.ByteArray msg ){
		var infos=new System.Collections.Generic.Dictionary<object,object>();
		infos.Add( "m" , readString( msg ) );
		infos.Add( "seed" , msg.readInt() );
		dispatchMsg( (int)ClientMsgID.MSG_LISTTALKTITLE , infos , false );
	}

	/// <summary>
	/// Reads two ids, then six interleaved pairs of need id and need value, then a text string.
	/// </summary>
	private void netNotifyGuiShowMergeEquip( InterMsg.ByteArray msg ){
		var infos=new System.Collections.Generic.Dictionary<object,object>();
		infos.Add( "target_id" , msg.readInt() );
		infos.Add( "seed" , msg.readInt() );
		System.Collections.Generic.List<System.Object> idList = new System.Collections.Generic.List<System.Object>();
		System.Collections.Generic.List<System.Object> updList = new System.Collections.Generic.List<System.Object>();
		for( int i=0; i<6; i++ ){
			idList.Add( msg.readInt() );
			updList.Add( msg.readInt() );
		}
		infos.Add( "need_id" , idList );
		infos.Add( "need_upd" , updList );
		infos.Add( "info" , readString( msg ) );

		dispatchMsg( (int)ClientMsgID.MSG_GUIMERGEEQUIP , infos , false ) ;
	}
	
	/// <summary>
	/// Wire order: an int, a string, two ints, then a string.
	/// </summary>
	private void netNotifyHighFocus( InterMsg.ByteArray msg ){
		var infos=new System.Collections.Generic.Dictionary<object,object>();
		infos.Add( "window" , msg.readInt() );
		infos.Add( "txt" , readString( msg ) );
		infos.Add( "xx" , msg.readInt() );
		infos.Add( "yy" , msg.readInt() );
		infos.Add( "goodname" , readString( msg ) );

		dispatchMsg( (int)ClientMsgID.MSG_HIGHFOCUS , infos , false );
	}

	private void netResProtectItem(InterMsg.ByteArray msg) {
		int nowProp = msg.readInt();
		dispatchMsg( (int)InterMsg.MsgID.MSG_RESPROTECTITEM, nowProp, false );
	}

	/// <summary>
	/// Reads 36 ints in wire order before taking the lock. This way the message is consumed in full
	/// even when the record is discarded.
	/// </summary>
	private void netNotifyItemPlusDesp(InterMsg.ByteArray msg){
		//read info from server
		int mItemPlusDef;
		int mItemTypeID;
		int mNeedType;
		int mNeedParam1;
		int mNeedParam2;
		int mNeedParam3;
		int mNeedParam4;
		int mNeedParam5;
		int mAC;
		int mACMax;
		int mMAC;
		int mMACMax;
		int mDC;
		int mDCMax;
		int mMC;
		int mMCMax;
		int mSC;
		int mSCMax;
		int mLuck;
		int mCurse;
		int Accuracy;
		int Dodge;
		int mCriteRate;
		int AntiMagic;
		int AntiPosion;
		int HpRecover;
		int MpRecover;
		int XixueProb;
		int XixuePres;
		int FantanProb;
		int FantanPres;
		int MaxHP;
		int MaxMP;
		int MaxHPPres;
		int MaxMPPres;
		int mComatEffectiveness;


		mItemPlusDef = msg.readInt();
		mItemTypeID = msg.readInt();
		mNeedType = msg.readInt();
		mNeedParam1 = msg.readInt();
		mNeedParam2 = msg.readInt();
		mNeedParam3 = msg.readInt();
		mNeedParam4 = msg.readInt();
		mNeedParam5 = msg.readInt();
		mAC = msg.readInt();
		mACMax = msg.readInt();
		mMAC = msg.readInt();
		mMACMax = msg.readInt();
		mDC = msg.readInt();
		mDCMax = msg.readInt();
		mMC = msg.readInt();
		mMCMax = msg.readInt();
		mSC = msg.readInt();
		mSCMax = msg.readInt();
		mLuck = msg.readInt();
		mCurse = msg.readInt();
		Accuracy = msg.readInt();
		Dodge = msg.readInt();
		mCriteRate = msg.readInt();
		AntiMagic = msg.readInt();
		AntiPosion = msg.readInt();
		HpRecover = msg.readInt();
		MpRecover = msg.readInt();
		XixueProb = msg.readInt();
		XixuePres = msg.readInt();
		FantanProb = msg.readInt();
		FantanPres = msg.readInt();
		MaxHP = msg.readInt();
		MaxMP = msg.readInt();
		MaxHPPres = msg.readInt();
		MaxMPPres = msg.readInt();
		mComatEffectiveness = msg.readInt();

		// The record is kept only when its item type is already known and non-null. It is appended
		// to mPlusA without checking for an existing equal entry.
		lock( mItemDesp2 ){
			if( mItemDesp2.ContainsKey( mItemTypeID ) ){
				InterMsg.InterItemDef itemdef = mItemDesp2[ mItemTypeID ];
				if( itemdef != null ){
					InterMsg.InterItemPlusDef ipd = new InterMsg.InterItemPlusDef();
					ipd.mItemPlusDef = mItemPlusDef;
					ipd.mItemTypeID =mItemTypeID ;
					ipd.mNeedType = mNeedType;
					ipd.mNeedParam1 = mNeedParam1;
					ipd.mNeedParam2 = mNeedParam2;
					ipd.mNeedParam3 = mNeedParam3;
					ipd.mNeedParam4 = mNeedParam4;
					ipd.mNeedParam5 = mNeedParam5;
					ipd.mAC = mAC;
					ipd.mACMax = mACMax;
					ipd.mMAC = mMAC;
					ipd.mMACMax = mMACMax;
					ipd.mDC = mDC;
					ipd.mDCMax = mDCMax;
					ipd.mMC = mMC;
					ipd.mMCMax = mMCMax;
					ipd.mSC = mSC;
					ipd.mSCMax = mSCMax;
					ipd.mLuck = mLuck;
					ipd.mCurse = mCurse;
					ipd.Accuracy = Accuracy;
					ipd.Dodge = Dodge;
					ipd.mCriteRate = mCriteRate;
					ipd.AntiMagic = AntiMagic;
					ipd.AntiPosion = AntiPosion;
					ipd.HpRecover = HpRecover;
					ipd.MpRecover = MpRecover;
					ipd.XixueProb = XixueProb;
					ipd.XixuePres = XixuePres;
					ipd.FantanProb = FantanProb;
					ipd.FantanPres = FantanPres;
					ipd.MaxHP = MaxHP;
					ipd.MaxMP = MaxMP;
					ipd.MaxHPPres = MaxHPPres;
					ipd.MaxMPPres = MaxMPPres;
					ipd.mComatEffectiveness = mComatEffectiveness;

					itemdef.mPlusA.Add( ipd );
				}
			}
		}
	}


}
