/*
 * Builds one process-wide table that maps a provider display name to an email address suffix
 * beginning with "@", or in one entry to a whole address. setupSMS fills the shared static
 * Hashtable cellSMS with fixed entries, and it must run before any lookup, since the table starts
 * empty. Several names map to the same value, which a Hashtable allows; only keys must differ.
 * Hashtable enumeration does not follow insertion order, so a list built from its keys comes out
 * unordered unless sorted.
 */
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SharedTools.SMSTools
{
    public class SMSLibrary
    {
        /// <summary>
        /// Public and static, so every part of the program shares this one table and can change it.
        /// Keys compare exactly and case-sensitively, spacing included; a missing key gives null
        /// from the indexer rather than an exception.
        /// </summary>
        public static Hashtable cellSMS = new Hashtable();

        /// <summary>
        /// cellSMS is not cleared here, so a second call throws ArgumentException from its first
        /// Add, because Hashtable.Add rejects a key already present, and the table stays as the
        /// first call built it.
        /// </summary>
        public  static void setupSMS()
        {
            // Each value like this one starts with "@", so joining a local part and the value
            // gives a whole address: digits, then "@", then the domain.
            cellSMS.Add("3 River Wireless", "@sms.3rivers.net");
            cellSMS.Add("ACS Wireless", "@paging.acswireless.com");
            cellSMS.Add("Advantage Communications", "@advantagepaging.com");
            cellSMS.Add("Airtouch Pagers", "@myairmail.com");
            // Entries suffixed "Alternative" with a number are separate keys, each with its own
            // value; nothing links them to the base entry beyond the shared prefix.
            cellSMS.Add("Airtouch Pagers Alternative 1", "@alphapage.airtouch.com");
            cellSMS.Add("Airtouch Pagers Alternative 2", "@airtouch.net");
            cellSMS.Add("Airtouch Pagers Alternative 3", "@airtouchpaging.com");
            // Many keys end with a space, as here; the space is part of the key, so a lookup
            // without it returns null.
            cellSMS.Add("Alltel ", "@alltelmessage.com");
            cellSMS.Add("Alltel PCS ", "@message.alltel.com");
            // This value is also stored under two other keys; Hashtable permits repeated values,
            // so one suffix can serve several names.
            cellSMS.Add("Ameritech Paging ", "@paging.acswireless.com");
            cellSMS.Add("Ameritech Paging Alternative", "@pageapi.com");
            cellSMS.Add("Ameritech Clearpath ", "@clearpath.acswireless.com");
            cellSMS.Add("Andhra Pradesh Airtel ", "@airtelap.com");
            cellSMS.Add("Arch Pagers (PageNet) ", "@archwireless.net");
            cellSMS.Add("Arch Pagers (PageNet) Alternative 1", "@epage.arch.com");
            cellSMS.Add("Arch Pagers (PageNet) Alternative 2", "@archwireless.net");
            cellSMS.Add("AT&T PCS", "@mobile.att.net");
            cellSMS.Add("AT&T Pocketnet PCS ", "@dpcs.mobile.att.net");
            // This value is a complete address rather than a suffix beginning with "@".
            cellSMS.Add("Beepwear", "pager@beepwear.net");
            cellSMS.Add("BeeLine GSM", "@sms.beemail.ru");
            cellSMS.Add("Bell Atlantic ", "@message.bam.com");
            // These keys differ only in wording or brackets, and two of them share a value; each
            // is its own entry.
            cellSMS.Add("Bell Canada", "@txt.bellmobility.ca");
            cellSMS.Add("Bell Canada Alternative", "@bellmobility.ca");
            cellSMS.Add("Bell Mobility (Canada)", "@txt.bell.ca");
            cellSMS.Add("Bell Mobility", "@txt.bellmobility.ca");
            cellSMS.Add("Bell South (Blackberry) ", "@bellsouthtips.com");
            cellSMS.Add("Bell South ", "@sms.bellsouth.com");
            cellSMS.Add("Bell South Alternative 1", "@wireless.bellsouth.com");
            cellSMS.Add("Bell South Alternative 2", "@blsdcs.net");
            cellSMS.Add("Bell South Alternative 3", "@bellsouth.cl");
            cellSMS.Add("Bell South Mobility ", "@blsdcs.net");
            cellSMS.Add("Blue Sky Frog ", "@blueskyfrog.com");
            cellSMS.Add("Bluegrass Cellular ", "@sms.bluecell.com");
            cellSMS.Add("Boost ", "@myboostmobile.com");
            cellSMS.Add("BPL mobile ", "@bplmobile.com");
            // Keys may hold slashes, brackets, ampersands and commas; they are plain strings and
            // need no escaping for a Hashtable lookup.
            cellSMS.Add("Cable & wireless, Panama ", "@cwmovil.com");
            cellSMS.Add("Carolina Mobile Communications ", "@cmcpaging.com");
            cellSMS.Add("Cellular One East Coast ", "@phone.cellone.net");
            cellSMS.Add("Cellular One South West", "@swmsg.com");
            cellSMS.Add("Cellular One PCS ", "@paging.cellone-sf.com");
            cellSMS.Add("Cellular One ", "@mobile.celloneusa.com");
            cellSMS.Add("Cellular One Alternative 1", "@cellularone.txtmsg.com");
            cellSMS.Add("Cellular One Alternative 2", "@cellularone.textmsg.com");
            cellSMS.Add("Cellular One Alternative 3", "@cell1.textmsg.com");
            cellSMS.Add("Cellular One Sanfrancisco", "@message.cellone-sf.com");
            cellSMS.Add("Cellular One SBC", "@sbcemail.com");
            cellSMS.Add("Cellular One West ", "@mycellone.com");
            cellSMS.Add("Cellular South ", "@csouth1.com");
            cellSMS.Add("Central Vermont Communications ", "@cvcpaging.com");
            cellSMS.Add("CenturyTel ", "@messaging.centurytel.net");
            cellSMS.Add("Chennai RPG Cellular ", "@rpgmail.net");
            cellSMS.Add("Chennai Skycell / Airtel", "@airtelchennai.com");
            // The value here equals an earlier entry's value under a different name; the table
            // does not check that names and values correspond.
            cellSMS.Add("Cincinnati Bell ", "@mobile.att.net");
            cellSMS.Add("Cingular ", "@cingularme.com");
            cellSMS.Add("Cingular Wireless ", "@mycingular.textmsg.com");
            cellSMS.Add("Cingular Wireless Alternative 1", "@mobile.mycingular.com");
            cellSMS.Add("Cingular Wireless Alternative 2", "@mobile.mycingular.net");
            cellSMS.Add("Clearnet ", "@msg.clearnet.com");
            cellSMS.Add("Comcast ", "@comcastpcs.textmsg.com");
            cellSMS.Add("Comviq", "@sms.comviq.se");
            cellSMS.Add("Cook Paging ", "@cookmail.com");
            cellSMS.Add("Corr Wireless Communications ", "@corrwireless.net");
            cellSMS.Add("Delhi Aritel", "@airtelmail.com");
            cellSMS.Add("Delhi Hutch ", "@delhi.hutch.co.in");
            cellSMS.Add("Digi-Page / Page Kansas ", "@page.hit.net");
            cellSMS.Add("Dobson Cellular Systems ", "@mobile.dobson.net");
            cellSMS.Add("Dobson-Alex Wireless / Dobson-Cellular One", "@mobile.cellularone.com");
            cellSMS.Add("DT T-Mobile ", "@t-mobile-sms.de");
            cellSMS.Add("Dutchtone / Orange-NL ", "@sms.orange.nl");
            cellSMS.Add("Edge Wireless ", "@sms.edgewireless.com");
            cellSMS.Add("EMT ", "@sms.emt.ee");
            cellSMS.Add("Escotel ", "@escotelmobile.com");
            cellSMS.Add("Fido ", "@fido.ca");
            cellSMS.Add("Galaxy Corporation ", "@sendabeep.net");
            cellSMS.Add("GCS Paging ", "@webpager.us");
            // This value is shared by six keys in total, and each key still adds its own entry.
            cellSMS.Add("Goa BPLMobil ", "@bplmobile.com");
            cellSMS.Add("Golden Telecom ", "@sms.goldentele.com");
            cellSMS.Add("GrayLink / Porta-Phone ", "@epage.porta-phone.com");
            cellSMS.Add("GTE", "@airmessage.net");
            cellSMS.Add("GTE Alternative 1", "@gte.pagegate.net");
            cellSMS.Add("GTE Alternative 2", "@messagealert.com");
            cellSMS.Add("Gujarat Celforce ", "@celforce.com");
            cellSMS.Add("Houston Cellular", "@text.houstoncellular.net");
            cellSMS.Add("Idea Cellular ", "@ideacellular.net");
            cellSMS.Add("Inland Cellular Telephone ", "@inlandlink.com");
            cellSMS.Add("Kerala Escotel ", "@escotelmobile.com");
            cellSMS.Add("Kolkata Airtel ", "@airtelkol.com");
            // This value equals that of the key two entries down; a value shared by unrelated
            // names is allowed.
            cellSMS.Add("Kyivstar ", "@smsmail.lmt.lv");
            cellSMS.Add("Lauttamus Communication ", "@e-page.net");
            cellSMS.Add("LMT ", "@smsmail.lmt.lv");
            cellSMS.Add("Maharashtra BPL Mobile ", "@bplmobile.com");
            cellSMS.Add("Maharashtra Idea Cellular ", "@ideacellular.net");
            cellSMS.Add("Manitoba Telecom Systems ", "@text.mtsmobility.com");
            cellSMS.Add("MCI Phone ", "@mci.com");
            cellSMS.Add("MCI ", "@pagemci.com");
            cellSMS.Add("Meteor ", "@mymeteor.ie");
            cellSMS.Add("Meteor Alternative", "@sms.mymeteor.ie");
            cellSMS.Add("Metrocall ", "@page.metrocall.com");
            cellSMS.Add("Metrocall 2-way ", "@my2way.com");
            cellSMS.Add("Metro PCS ", "@mymetropcs.com");
            cellSMS.Add("Metro PCS Alternative", "@metropcs.sms.us");
            cellSMS.Add("Microcell ", "@fido.ca");
            cellSMS.Add("Midwest Wireless ", "@clearlydigital.com");
            cellSMS.Add("MiWorld ", "@m1.com.sg");
            cellSMS.Add("Mobilecom PA ", "@page.mobilcom.net");
            cellSMS.Add("Mobilecomm ", "@mobilecomm.net");
            cellSMS.Add("Mobileone ", "@m1.com.sg");
            cellSMS.Add("Mobilfone Alternative", "@page.mobilfone.com");
            cellSMS.Add("Mobility Bermuda ", "@ml.bm");
            cellSMS.Add("Mobistar Belgium ", "@mobistar.be");
            cellSMS.Add("Mobitel Tanzania ", "@sms.co.tz");
            cellSMS.Add("Mobtel Srbija ", "@mobtel.co.yu");
            cellSMS.Add("Morris Wireless ", "@beepone.net");
            cellSMS.Add("Motient ", "@isp.com");
            cellSMS.Add("Movistar ", "@correo.movistar.net");
            cellSMS.Add("Mumbai BPL Mobile ", "@bplmobile.com");
            cellSMS.Add("Mumbai Orange ", "@orangemail.co.in");
            cellSMS.Add("NBTel ", "@wirefree.informe.ca");
            cellSMS.Add("Netcom ", "@sms.netcom.no");
            cellSMS.Add("Nextel ", "@messaging.nextel.com");
            cellSMS.Add("Nextel Page", "@page.nextel.com");
            cellSMS.Add("Nextel Br", "@nextel.com.br");
            cellSMS.Add("NPI Wireless ", "@npiwireless.com");
            cellSMS.Add("Ntelos ", "@pcs.ntelos.com");
            cellSMS.Add("O2 ", "@o2.co.uk");
            cellSMS.Add("O2 (M-mail) ", "@mmail.co.uk");
            cellSMS.Add("Omnipoint ", "@omnipoint.com");
            cellSMS.Add("Omnipoint Alternative", "@omnipointpcs.com");
            cellSMS.Add("One Connect Austria ", "@onemail.at");
            cellSMS.Add("OnlineBeep ", "@onlinebeep.net");
            cellSMS.Add("Optus Mobile ", "@optusmobile.com.au");
            cellSMS.Add("Orange ", "@orange.net");
            cellSMS.Add("Orange Mumbai ", "@orangemail.co.in");
            cellSMS.Add("Orange - NL / Dutchtone ", "@sms.orange.nl");
            cellSMS.Add("Oskar ", "@mujoskar.cz");
            cellSMS.Add("P&T Luxembourg ", "@sms.luxgsm.lu");
            cellSMS.Add("Pacific Bell ", "@pacbellpcs.net");
            // This value also appears under two other keys, so a reverse lookup from value to name
            // would find more than one name.
            cellSMS.Add("PageMart Advanced /2way ", "@airmessage.net");
            cellSMS.Add("PageMart Canada ", "@pmcl.net");
            cellSMS.Add("PageNet Canada ", "@pagegate.pagenet.ca");
            cellSMS.Add("PageOne NorthWest ", "@page1nw.com");
            cellSMS.Add("PCS One ", "@pcsone.net");
            // The number goes in the subject line of a message to this address.
            cellSMS.Add("Personal Communication ", "@pcom.ru");
            cellSMS.Add("Pioneer / Enid Cellular ", "@msg.pioneerenidcellular.com");
            cellSMS.Add("PlusGSM ", "@text.plusgsm.pl");
            cellSMS.Add("Pondicherry BPL ", "@bplmobile.com");
            cellSMS.Add("Powertel ", "@voicestream.net");
            cellSMS.Add("Price Communications ", "@mobilecell1se.com");
            cellSMS.Add("Primco ", "@primeco.textmsg.com");
            cellSMS.Add("Primtel ", "@sms.primtel.ru");
            cellSMS.Add("Public Service Cellular ", "@sms.pscel.com");
            cellSMS.Add("Qualcomm ", "@pager.qualcomm.com");
            cellSMS.Add("Qwest ", "@qwestmp.com");
            cellSMS.Add("RAM Page ", "@ram-page.com");
            cellSMS.Add("Rogers AT&T Wireless ", "@pcs.rogers.com");
            // Both keys here map to one value, so a list built from the keys shows two names for
            // the same destination.
            cellSMS.Add("Rogers Canada ", "@pcs.rogers.com");
            cellSMS.Add("Safaricom ", "@safaricomsms.com");
            cellSMS.Add("Satelindo GSM ", "@satelindogsm.com");
            cellSMS.Add("Satellink ", "@satellink.net");
            cellSMS.Add("SBC Ameritech Paging ", "@paging.acswireless.com");
            cellSMS.Add("SCS-900 ", "@scs-900.ru");
            cellSMS.Add("SFR France ", "@sfr.fr");
            cellSMS.Add("Skytel Pagers ", "@email.skytel.com");
            cellSMS.Add("Simple Freedom ", "@text.simplefreedom.net");
            cellSMS.Add("Smart Telecom ", "@mysmart.mymobile.ph");
            cellSMS.Add("Southern LINC ", "@page.southernlinc.com");
            cellSMS.Add("Southwestern Bell ", "@email.swbw.com");
            cellSMS.Add("Sprint ", "@sprintpaging.com");
            // Keys that share a leading word are distinct entries; lookup never matches by prefix,
            // so a shorter key does not find the longer one.
            cellSMS.Add("Sprint PCS ", "@messaging.sprintpcs.com");
            cellSMS.Add("SunCom ", "@tms.suncom.com");
            cellSMS.Add("SunCom Alternative", "@suncom1.com");
            cellSMS.Add("Sunrise Mobile ", "@mysunrise.ch");
            cellSMS.Add("Sunrise Mobile Alternative", "@freesurf.ch");
            // The key is stored with exactly the spelling shown, trailing space included, and a
            // lookup must use that same text.
            cellSMS.Add("Surewest Communicaitons ", "@mobile.surewest.com");
            cellSMS.Add("Swisscom ", "@bluewin.ch");
            cellSMS.Add("T-Mobile ", "@tmomail.net");
            cellSMS.Add("T-Mobile Alternative 1", "@voicestream.net");
            cellSMS.Add("T-Mobile Alternative 2", "@sms.t-mobile.at");
            cellSMS.Add("T-Mobile Alternative 3", "@t-d1-sms.de");
            cellSMS.Add("T-Mobile UK ", "@t-mobile.uk.net");
            cellSMS.Add("Tamil Nadu BPL Mobile ", "@bplmobile.com");
            cellSMS.Add("Tele2 Latvia ", "@sms.tele2.lv");
            cellSMS.Add("Telefonica Movistar ", "@movistar.net");
            cellSMS.Add("Telenor ", "@mobilpost.no");
            cellSMS.Add("Teletouch ", "@pageme.teletouch.com");
            cellSMS.Add("Telia Denmark ", "@gsm1800.telia.dk");
            cellSMS.Add("Telus ", "@msg.telus.com");
            cellSMS.Add("TIM ", "@timnet.com");
            // This value also appears under an earlier key, so two names give one destination.
            cellSMS.Add("Triton ", "@tms.suncom.com");
            cellSMS.Add("TSR Wireless ", "@alphame.com");
            cellSMS.Add("TSR Wireless Alternative", "@beep.com");
            cellSMS.Add("UMC ", "@sms.umc.com.ua");
            cellSMS.Add("Unicel ", "@utext.com");
            cellSMS.Add("Uraltel ", "@sms.uraltel.ru");
            cellSMS.Add("US Cellular ", "@email.uscc.net");
            cellSMS.Add("US Cellular Alternative", "@uscc.textmsg.com");
            cellSMS.Add("US West ", "@uswestdatamail.com");
            cellSMS.Add("Uttar Pradesh Escotel ", "@escotelmobile.com");
            // The value here is the same as one stored under an earlier key.
            cellSMS.Add("Verizon Pagers ", "@myairmail.com");
            cellSMS.Add("Verizon PCS ", "@vtext.com");
            cellSMS.Add("Verizon PCS Alternative", "@myvzw.com");
            cellSMS.Add("Vessotel ", "@pager.irkutsk.ru");
            // These two keys differ only by the trailing space on the first, so both Add calls
            // succeed and map names that look the same on screen to two different values.
            cellSMS.Add("Virgin Mobile ", "@vmobl.com");
            cellSMS.Add("Virgin Mobile", "@vxtras.com");
            cellSMS.Add("Vodafone Italy ", "@sms.vodafone.it");
            cellSMS.Add("Vodafone Japan ", "@c.vodafone.ne.jp");
            cellSMS.Add("Vodafone Japan Alternative 1", "@h.vodafone.ne.jp");
            cellSMS.Add("Vodafone Japan Alternative 2", "@t.vodafone.ne.jp");
            cellSMS.Add("Vodafone Spain", "@vodafone.es");
            cellSMS.Add("Vodafone UK ", "@vodafone.net");
            // This value is also stored under two earlier keys.
            cellSMS.Add("VoiceStream / T-Mobile ", "@voicestream.net");
            cellSMS.Add("WebLink Wiereless ", "@airmessage.net");
            cellSMS.Add("WebLink Wiereless Alternative", "@pagemart.net");
            cellSMS.Add("West Central Wireless ", "@sms.wcc.net");
            // Last entry; once this Add returns, cellSMS holds every entry above. If an Add before
            // it throws, the method exits early and the table keeps only the entries added so far.
            cellSMS.Add("Western Wireless ", "@cellularonewest.com");
        }
    }
}
