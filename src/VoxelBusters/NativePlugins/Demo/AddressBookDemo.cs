/*
 * Address book demo state: contacts, their pictures and a scroll view, capped at 50 contacts with
 * 150-unit rows.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo 
	{
		#region Variables
		
		private float							m_eachColumnWidth;
		private float							m_eachRowHeight					= 150f;
		private int								m_maxContactsToRender			= 50;
		private AddressBookContact[]			m_contactsInfo					= null;
		private Texture[]						m_contactPictures				= null;
		private GUIScrollView					m_contactsScrollView			= null;
		#endregion
	}
}
