/*
 * Fills a scrollable grid with one row per invite candidate, reusing rows already in the grid and
 * adding more as needed. Rows are found by a four-digit index name, so row 3 is "0003". Each row
 * shows the name, level, head icon greyed when offline, and an invite button whose visibility,
 * enabled state and label follow the candidate's state. Clicking an enabled button sends
 * MarryControl.InvitePlayer with that row's id.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.RoleReborn;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.marry
{
	public class MarryInvitePanel
	{
		public GameObject gameObject;

		/// <summary>
		/// With a null or empty path, returns the component on the panel root itself.
		/// </summary>
		public T FindInChild<T>( string path = null ) where T : Component
		{
			if( string.IsNullOrEmpty( path ) )
			{
				return gameObject.GetComponent<T>();
			}

			return NGUITools.FindInChild<T>( gameObject, path );
		}

		public GameObject FindChild( string path )
		{
			// Returns null when no child exists at the path.
			if( gameObject.transform.Find( path ) )
			{
				return gameObject.transform.Find( path ).gameObject;
			}

			return null;
		}

		public void SetData( List<MarryInviteData> invites )
		{
			UIGrid grid = FindInChild<UIGrid>( "scroll/grid" );

			GameObject emptyChild = null;
			// Runs to the larger of the existing row count and the invite count, so leftover rows
			// beyond the data are visited and hidden.
			for( int i = 0; i < grid.transform.childCount || i < invites.Count; i++ )
			{
				GameObject child = FindChild( "scroll/grid/" + string.Format( "{0:d4}", i ) );
				if( i < invites.Count )
				{
					MarryInviteData data = invites[i];
					
					if( child == null )
					{
						// A missing row is cloned from the most recent existing row; for example,
						// with rows 0000–0001 and five invites, rows 0002–0004 are copied from
						// 0001.
						child = NGUITools.AddChild( grid.gameObject, emptyChild );
					}
					else
					{
						emptyChild =  child;
					}
					
					child.SetActive( true );
					child.name = string.Format( "{0:d4}", i );
					NGUITools.FindInChild<UILabel>( child, "name" ).text = data.txt;
					Singleton<RoleRebornControl>.Instance.setLvView(data.lvl, child, "[FFFFFF]");
					
					UISprite _sprHead = NGUITools.FindInChild<UISprite>( child, "head" );
					_sprHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas( "CommonIcon" );
					_sprHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName( data.job );
					_sprHead.IsGray = !data.isOnline;
					
					Button btn = NGUITools.FindInChild<Button>( child, "btn_ok" );
					// State 0 gives an enabled invite button, state 1 hides it, and state 2 shows
					// it disabled with the entered label.
					btn.isEnabled = ( data.state == 0 );
					btn.SetActive( !( data.state == 1 ) );

					// Copied into a local declared inside the loop, so each click callback
					// captures its own row's id.
					ulong id = data.id ;
					
					if( data.state == 0 )
					{
						btn.onClick = delegate(GameObject obj) {
							Singleton<MarryControl>.Instance.InvitePlayer( id );
						};
						
						btn.label.text = LanguageManager.GetWord( "MarryInvitePanel_100" );
					}
					else if( data.state == 2 )
					{
						btn.label.text = LanguageManager.GetWord( "MarryInvitePanel_200" );
					}
				}
				else
				{
					if( child != null )
					{
						// Surplus rows are hidden rather than destroyed, so a later, longer list
						// can reuse them.
						child.SetActive( false );
					}
				}
			}

			grid.Reposition();
		}
	}

	public class MarryInviteData
	{
		public byte job;
		public string txt;
		public byte state;		//0 未邀请 1已邀请 2已进入
		/// <summary>
		/// These constants match the state values 1 and 2 that SetData tests for.
		/// </summary>
		public const byte ST_INVITE = 1;
		public const byte ST_ENTERING = 2;
		public ulong id;
		public int lvl;
		public bool isOnline;
	}
}
