/*
 * Fills RandomTextManager with localized surgeon lines looked up from LanguageManager by id.
 */
using UnityEngine;

public class InitRandomSurgeonTextCommand : AbstractCommand
{
	public InitRandomSurgeonTextCommand()
		: base(null, null)
	{
		
	}
	
	/** @Override */
	public override void Execute()
	{	
		RandomTextManager textMgr = Singleton<RandomTextManager>.Instance;

		// The id is built by string concatenation, so this asks for SURGEON_RANDOM_TEXT_1; ids 1,
		// 3, 4, 5 and 6 are added and 2 is not.
		textMgr.AddText( Singleton<LanguageManager>.Instance.GetById("SURGEON_RANDOM_TEXT_"+1) );
		textMgr.AddText( Singleton<LanguageManager>.Instance.GetById("SURGEON_RANDOM_TEXT_"+3) );
		textMgr.AddText( Singleton<LanguageManager>.Instance.GetById("SURGEON_RANDOM_TEXT_"+4) );
		textMgr.AddText( Singleton<LanguageManager>.Instance.GetById("SURGEON_RANDOM_TEXT_"+5) );
		textMgr.AddText( Singleton<LanguageManager>.Instance.GetById("SURGEON_RANDOM_TEXT_"+6) );
	}
}
