/*
 * Maps a two-letter lowercase key to a fixed float ratio through one switch, and returns 1.6666667
 * for any key not listed. Nothing is computed at run time and no state is kept, so calls can come
 * from anywhere and in any order.
 */
using UnityEngine;

public static class FlagAspectRatio
{
	/// <summary>
	/// Every input yields a float; there is no failure result and no exception path.
	/// </summary>
	public static float Get(string strFlag)
	{
		// A string switch uses ordinal, case-sensitive equality, so "AD", " ad" or an empty string
		// miss every case and reach the fallback below; a null key also matches no case and takes
		// the fallback instead of throwing.
		switch(strFlag) {
    		// Each literal carries far more digits than a float holds; the compiler rounds it to
    		// the nearest float, about seven significant digits, so
    		// 1.4285714285714285714285714285714f and 1.4285714f give the same value. Many keys
    		// repeat identical literals, and editing one line changes only that key.
    		case "ad": return 1.4285714285714285714285714285714f;
    		case "ae": return 2f;
    		case "af": return 1.4986376021798365122615803814714f;
    		case "ag": return 1.4986376021798365122615803814714f;
    		case "al": return 1.3994910941475826972010178117048f;
    		case "am": return 2f;
    		case "ao": return 1.4986376021798365122615803814714f;
    		case "ar": return 1.5536723163841807909604519774011f;
    		case "at": return 1.4986376021798365122615803814714f;
    		case "au": return 2f;
    		case "az": return 2f;
    		case "ba": return 2f;
    		case "bb": return 1.4986376021798365122615803814714f;
    		case "bd": return 1.6666666666666666666666666666667f;
    		case "be": return 1.1530398322851153039832285115303f;
    		case "bf": return 1.4986376021798365122615803814714f;
    		case "bg": return 1.6666666666666666666666666666667f;
    		case "bh": return 1.6666666666666666666666666666667f;
    		case "bi": return 1.6666666666666666666666666666667f;
    		case "bj": return 1.4986376021798365122615803814714f;
    		case "bn": return 2f;
    		case "bo": return 1.4666666666666666666666666666667f;
    		case "br": return 1.4285714285714285714285714285714f;
    		case "bs": return 2f;
    		case "bt": return 1.4986376021798365122615803814714f;
    		case "bw": return 1.4986376021798365122615803814714f;
    		case "by": return 2f;
    		case "bz": return 1.4666666666666666666666666666667f;
    		case "ca": return 2f;
    		case "cd": return 1.4666666666666666666666666666667f;
    		case "cf": return 1.4986376021798365122615803814714f;
    		case "cg": return 1.4986376021798365122615803814714f;
    		// Returns exactly 1; this entry and "va" are the only ones equal to one.
    		case "ch": return 1f;
    		case "ci": return 1.4986376021798365122615803814714f;
    		case "cl": return 1.4986376021798365122615803814714f;
    		case "cm": return 1.4986376021798365122615803814714f;
    		case "cn": return 1.4986376021798365122615803814714f;
    		case "co": return 1.4986376021798365122615803814714f;
    		case "cr": return 1.6666666666666666666666666666667f;
    		case "cu": return 2f;
    		case "cv": return 1.6975308641975308641975308641975f;
    		case "cy": return 1.6666666666666666666666666666667f;
    		case "cz": return 1.4986376021798365122615803814714f;
    		case "de": return 1.6666666666666666666666666666667f;
    		case "dj": return 1.4986376021798365122615803814714f;
    		case "dk": return 1.3221153846153846153846153846154f;
    		case "dm": return 2f;
    		case "do": return 1.5988372093023255813953488372093f;
    		case "dz": return 1.4986376021798365122615803814714f;
    		case "ec": return 2f;
    		case "ee": return 1.5714285714285714285714285714286f;
    		case "eg": return 1.4986376021798365122615803814714f;
    		case "eh": return 2f;
    		case "er": return 2f;
    		case "es": return 1.4986376021798365122615803814714f;
    		case "et": return 2f;
    		case "eu": return 1.5013623978201634877384196185286f;
    		case "fi": return 1.6369047619047619047619047619048f;
    		case "fj": return 2f;
    		case "fm": return 1.9031141868512110726643598615917f;
    		case "fr": return 1.4986376021798365122615803814714f;
    		case "ga": return 1.3317191283292978208232445520581f;
    		case "gb": return 2f;
    		case "gd": return 1.6666666666666666666666666666667f;
    		case "ge": return 1.4986376021798365122615803814714f;
    		case "gh": return 1.4986376021798365122615803814714f;
    		case "gm": return 1.4986376021798365122615803814714f;
    		case "gn": return 1.4986376021798365122615803814714f;
    		case "gq": return 1.4986376021798365122615803814714f;
    		case "gr": return 1.4986376021798365122615803814714f;
    		case "gt": return 1.5988372093023255813953488372093f;
    		case "gu": return 1.8644067796610169491525423728814f;
    		case "gw": return 2f;
    		case "gy": return 1.6666666666666666666666666666667f;
    		case "hk": return 1.5013623978201634877384196185286f;
    		case "hn": return 2f;
    		case "hr": return 2f;
    		case "ht": return 1.6666666666666666666666666666667f;
    		case "hu": return 2f;
    		case "id": return 1.4986376021798365122615803814714f;
    		case "ie": return 2f;
    		case "il": return 1.375f;
    		case "in": return 1.4986376021798365122615803814714f;
    		case "iq": return 1.4986376021798365122615803814714f;
    		case "ir": return 1.751592356687898089171974522293f;
    		case "is": return 1.3888888888888888888888888888889f;
    		case "it": return 1.4986376021798365122615803814714f;
    		case "jm": return 2f;
    		case "jo": return 2f;
    		case "jp": return 1.4986376021798365122615803814714f;
    		case "ke": return 1.4986376021798365122615803814714f;
    		case "kg": return 1.6666666666666666666666666666667f;
    		case "kh": return 1.4986376021798365122615803814714f;
    		case "ki": return 2f;
    		case "km": return 1.6666666666666666666666666666667f;
    		case "kn": return 1.4986376021798365122615803814714f;
    		case "kp": return 2f;
    		case "kr": return 1.4986376021798365122615803814714f;
    		case "ks": return 1.4986376021798365122615803814714f;
    		case "kw": return 2f;
    		case "kz": return 2f;
    		case "la": return 1.4986376021798365122615803814714f;
    		case "lb": return 1.4986376021798365122615803814714f;
    		case "lc": return 2f;
    		case "li": return 1.6666666666666666666666666666667f;
    		case "lk": return 2f;
    		case "lr": return 1.9031141868512110726643598615917f;
    		case "ls": return 1.4986376021798365122615803814714f;
    		case "lt": return 1.6666666666666666666666666666667f;
    		case "lu": return 1.6666666666666666666666666666667f;
    		case "lv": return 2f;
    		case "ly": return 2f;
    		case "ma": return 1.4986376021798365122615803814714f;
    		case "mc": return 1.25f;
    		case "md": return 2f;
    		case "me": return 2f;
    		case "mg": return 1.4986376021798365122615803814714f;
    		case "mh": return 1.9031141868512110726643598615917f;
    		case "mk": return 2f;
    		case "ml": return 1.4986376021798365122615803814714f;
    		case "mm": return 1.7973856209150326797385620915033f;
    		case "mn": return 2f;
    		case "mo": return 1.5013623978201634877384196185286f;
    		case "mr": return 1.4986376021798365122615803814714f;
    		case "mt": return 1.4986376021798365122615803814714f;
    		case "mu": return 1.4986376021798365122615803814714f;
    		case "mv": return 1.4986376021798365122615803814714f;
    		case "mw": return 1.4986376021798365122615803814714f;
    		case "mx": return 1.751592356687898089171974522293f;
    		case "my": return 2f;
    		case "mz": return 1.4986376021798365122615803814714f;
    		case "na": return 1.4986376021798365122615803814714f;
    		case "ne": return 1.1677282377919320594479830148619f;
    		case "ng": return 2f;
    		case "ni": return 1.6666666666666666666666666666667f;
    		case "nl": return 1.4986376021798365122615803814714f;
    		case "no": return 1.375f;
    		// The only entry below 1, and the only one written with few digits.
    		case "np": return 0.81845236f;
    		case "nr": return 2f;
    		case "nz": return 2f;
    		case "om": return 2f;
    		case "pa": return 1.4986376021798365122615803814714f;
    		case "pe": return 1.4986376021798365122615803814714f;
    		case "pg": return 1.3317191283292978208232445520581f;
    		case "ph": return 2f;
    		case "pk": return 1.4986376021798365122615803814714f;
    		case "pl": return 1.5988372093023255813953488372093f;
    		case "pt": return 1.4986376021798365122615803814714f;
    		case "pw": return 1.5988372093023255813953488372093f;
    		case "py": return 1.6666666666666666666666666666667f;
    		// The largest value in the table; every other entry is at most 2.
    		case "qa": return 2.5462962962962962962962962962963f;
    		case "ro": return 1.4986376021798365122615803814714f;
    		case "rs": return 1.4986376021798365122615803814714f;
    		case "ru": return 1.4986376021798365122615803814714f;
    		case "rw": return 1.4986376021798365122615803814714f;
    		case "sa": return 1.4986376021798365122615803814714f;
    		case "sb": return 2f;
    		case "sc": return 2f;
    		case "sd": return 2f;
    		case "se": return 1.5988372093023255813953488372093f;
    		case "sg": return 1.4986376021798365122615803814714f;
    		case "si": return 2f;
    		case "sk": return 1.4986376021798365122615803814714f;
    		case "sl": return 1.4986376021798365122615803814714f;
    		case "sm": return 1.3317191283292978208232445520581f;
    		case "sn": return 1.4986376021798365122615803814714f;
    		case "so": return 1.4986376021798365122615803814714f;
    		case "sr": return 1.4986376021798365122615803814714f;
    		case "st": return 2f;
    		case "sv": return 1.7741935483870967741935483870968f;
    		case "sy": return 1.4986376021798365122615803814714f;
    		case "sz": return 1.4986376021798365122615803814714f;
    		case "td": return 1.4986376021798365122615803814714f;
    		case "tg": return 1.6176470588235294117647058823529f;
    		case "th": return 1.4986376021798365122615803814714f;
    		case "tj": return 2f;
    		case "tl": return 2f;
    		case "tm": return 1.4986376021798365122615803814714f;
    		case "tn": return 1.4986376021798365122615803814714f;
    		case "to": return 2f;
    		case "tr": return 1.4986376021798365122615803814714f;
    		case "tt": return 1.6666666666666666666666666666667f;
    		case "tv": return 2f;
    		case "tw": return 1.4986376021798365122615803814714f;
    		case "tz": return 1.4986376021798365122615803814714f;
    		case "ua": return 1.4986376021798365122615803814714f;
    		case "ug": return 1.4986376021798365122615803814714f;
    		case "us": return 1.9031141868512110726643598615917f;
    		case "uy": return 1.4986376021798365122615803814714f;
    		case "uz": return 2f;
    		case "va": return 1f;
    		case "vc": return 1.4986376021798365122615803814714f;
    		case "ve": return 1.4986376021798365122615803814714f;
    		case "vn": return 1.4986376021798365122615803814714f;
    		case "vu": return 1.4986376021798365122615803814714f;
    		case "ws": return 2f;
    		case "ye": return 1.4986376021798365122615803814714f;
    		case "za": return 1.4986376021798365122615803814714f;
    		case "zm": return 1.4986376021798365122615803814714f;
    		case "zw": return 2f;
		}

		// Fallback for unknown keys; it equals the value listed for several keys, so a caller
		// cannot tell a miss from those entries by the result alone.
		return 1.6666666666666666666666666666667f;
	}
}
