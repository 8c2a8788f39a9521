/*
 * Keeps a single process-wide map from invariant names to localized texts, built by the static
 * constructor and reached through Instance. Add keeps the first text given for a name.
 * GetLocalizedName hands back the name itself when it has no entry.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.ComponentModel;

namespace BrateVan.Designer
{
  internal class LocalizerDictionary
  {
    private static LocalizerDictionary m_localizer;
    private Dictionary<String, String> m_texts;

    #region Construction/Destruction

	 	static LocalizerDictionary ()
	  {
		  m_localizer = new LocalizerDictionary ();
	  }

    private LocalizerDictionary ()
    {
      m_texts = new Dictionary<String, String> ();
    }

    #endregion

    public static LocalizerDictionary Instance
    {
      get
      {
        return ( m_localizer );
      }
    }

    public void Add ( String strInvariantName, String strLocalizedName )
    {
      // A duplicate key raises an exception from the dictionary, which is swallowed here, so the
      // earlier text stays.
      try
      {
        m_texts.Add ( strInvariantName, strLocalizedName );
      }
      catch
      {
      }
    }

    public String GetLocalizedName ( String strInvariantName )
    {
      String     strLocalizedName = String.Empty;

      if ( m_texts.TryGetValue ( strInvariantName, out strLocalizedName ) )
      {
        return ( strLocalizedName );
      }

      // Fallback for unknown names, so callers always get displayable text.
      return ( strInvariantName  );
    }
  }
}
