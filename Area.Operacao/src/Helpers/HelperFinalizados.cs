/*
 * Supplies fixed lookup data through static members: a constant reference date, exposed read-only,
 * and a dictionary that maps five-character string codes to LinhaTabelaAtualInfo objects that
 * carry only a CodigoLinha number. The date field is set once when the type initializes and is not
 * changed by anything here. The dictionary getter builds a new ConcurrentDictionary on every
 * access by assigning entries one after another through the indexer, so a key written more than
 * once ends with its last value. Callers need no setup and no call order; they read DataBase or
 * DicionarioMock directly.
 */
using Dominio.Operacao.ObjetoValor;
using System;
using System.Collections.Concurrent;

namespace Area.Operacao.Helpers
{
    /// <summary>
    /// Has only static members, so it is used without creating an instance; the static field
    /// initializer below runs before the field is first read.
    /// </summary>
    public class HelperFinalizados
    {
        /// <summary>
        /// Built from year, month and day, so the time of day is zero and the Kind is
        /// DateTimeKind.Unspecified; comparisons against UTC or local values take it as-is, with no
        /// conversion. In the code here, only the DataBase getter reads it and nothing writes it
        /// after initialization.
        /// </summary>
        private static DateTime _dataBase = new DateTime(2009, 01, 01);

        /// <summary>
        /// Returns the reference date by value; DateTime is a struct, so nothing a caller does to
        /// its own copy can change what the next caller gets.
        /// </summary>
        public static DateTime DataBase
        {
            get { return HelperFinalizados._dataBase; }
        }

        public static void Filtrar()
        { }

        /// <summary>
        /// The key comparer is the default for string, which is ordinal and case-sensitive, so
        /// "gd337" would not find the "GD337" entry. Reading a missing key through the indexer
        /// throws KeyNotFoundException, while TryGetValue returns false instead.
        /// </summary>
        public static ConcurrentDictionary<string, LinhaTabelaAtualInfo> DicionarioMock
        {
            // No field caches the result: every read runs all of the assignments below and
            // allocates a new dictionary and new value objects. A caller that looks up many codes
            // should read the property once into a local and query that, both to avoid rebuilding
            // it each time and because two reads give different objects, so reference comparisons
            // across reads never match.
            get
            {
                // Made with the default constructor, so it has the default concurrency level and
                // capacity and grows as entries are added. It is a local, so it is filled entirely
                // on the calling thread before any caller can see it.
                ConcurrentDictionary<string, LinhaTabelaAtualInfo> retorno = new ConcurrentDictionary<string, LinhaTabelaAtualInfo>();

                // Entries go in through the indexer setter, which adds a missing key and replaces
                // an existing one without throwing; that is why the repeated keys in this list are
                // accepted. Here the second GD337 line replaces the first with a new object that
                // holds the same 168. Each initializer assigns only CodigoLinha, so every other
                // member of LinhaTabelaAtualInfo keeps whatever its constructor leaves.
                retorno["GD337"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD337"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD338"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD338"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GA600"] = new LinhaTabelaAtualInfo { CodigoLinha = 105 };
                retorno["GD340"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GD341"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GD342"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GD342"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GD343"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD343"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD344"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GD344"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GD345"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GD346"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                // When a key repeats with different numbers, the later line decides the result.
                // GD347 is first set to 113 and then to 102, so lookups of GD347 give 102.
                // Switching these assignments to TryAdd would reverse that and keep 113, because
                // TryAdd leaves an existing key untouched.
                retorno["GD347"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GD347"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GD348"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GD349"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD349"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                // Same pattern as GD347: GD350 ends at 102, and the 113 written one line earlier
                // is discarded.
                retorno["GD350"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GD350"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GE700"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE701"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE702"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE702"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE703"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE704"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE705"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE706"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE707"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE707"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE708"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE708"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE709"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE709"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE710"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE711"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE711"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE712"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE712"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE713"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE713"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE714"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE714"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE715"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE716"] = new LinhaTabelaAtualInfo { CodigoLinha = 93 };
                retorno["GE848"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GE848"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GR020"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GR020"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GR021"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                // GR022 is set to 159 and then 174, so it ends at 174. GR027 and GR028 below show
                // the order mattering in both directions: GR027 goes from 159 to 102, GR028 from
                // 102 to 159. Swapping two such lines swaps the final value.
                retorno["GR022"] = new LinhaTabelaAtualInfo { CodigoLinha = 159 };
                retorno["GR022"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GR023"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR024"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GR025"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR025"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR026"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR027"] = new LinhaTabelaAtualInfo { CodigoLinha = 159 };
                retorno["GR027"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR028"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR028"] = new LinhaTabelaAtualInfo { CodigoLinha = 159 };
                retorno["GR029"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GR030"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GR031"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GR032"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR033"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                // GR034 and GR035 each end at 102, the value on their second line.
                retorno["GR034"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GR034"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR035"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GR035"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR036"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                retorno["GR037"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                // A dictionary does not keep insertion order, so enumerating the result will not
                // follow the order of these lines; only the last assignment per key matters, not
                // where in the list it sits relative to other keys.
                retorno["GA147"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA174"] = new LinhaTabelaAtualInfo { CodigoLinha = 141 };
                retorno["GA157"] = new LinhaTabelaAtualInfo { CodigoLinha = 119 };
                retorno["GA122"] = new LinhaTabelaAtualInfo { CodigoLinha = 141 };
                retorno["GA122"] = new LinhaTabelaAtualInfo { CodigoLinha = 141 };
                retorno["GD330"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD330"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GA602"] = new LinhaTabelaAtualInfo { CodigoLinha = 105 };
                retorno["GA602"] = new LinhaTabelaAtualInfo { CodigoLinha = 105 };
                retorno["GA153"] = new LinhaTabelaAtualInfo { CodigoLinha = 58 };
                // Three identical assignments leave one GR407 entry holding 155. The dictionary
                // never holds more than one entry per key, so repeats add nothing to its Count.
                retorno["GR407"] = new LinhaTabelaAtualInfo { CodigoLinha = 155 };
                retorno["GR407"] = new LinhaTabelaAtualInfo { CodigoLinha = 155 };
                retorno["GR407"] = new LinhaTabelaAtualInfo { CodigoLinha = 155 };
                retorno["GA171"] = new LinhaTabelaAtualInfo { CodigoLinha = 126 };
                retorno["GA179"] = new LinhaTabelaAtualInfo { CodigoLinha = 120 };
                retorno["HN401"] = new LinhaTabelaAtualInfo { CodigoLinha = 172 };
                retorno["GA180"] = new LinhaTabelaAtualInfo { CodigoLinha = 134 };
                retorno["GA128"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA132"] = new LinhaTabelaAtualInfo { CodigoLinha = 136 };
                retorno["GA132"] = new LinhaTabelaAtualInfo { CodigoLinha = 136 };
                retorno["GA134"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA134"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GD331"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GD331"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GA164"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA139"] = new LinhaTabelaAtualInfo { CodigoLinha = 126 };
                retorno["GA127"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA127"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA151"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA151"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GD339"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GD339"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                // GD335 ends at 168, and so does GD332 further down; both are written with 170
                // first.
                retorno["GD335"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GD335"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GA130"] = new LinhaTabelaAtualInfo { CodigoLinha = 114 };
                retorno["BR015"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GA156"] = new LinhaTabelaAtualInfo { CodigoLinha = 119 };
                retorno["GA135"] = new LinhaTabelaAtualInfo { CodigoLinha = 112 };
                retorno["GA135"] = new LinhaTabelaAtualInfo { CodigoLinha = 112 };
                retorno["BR016"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["BR016"] = new LinhaTabelaAtualInfo { CodigoLinha = 174 };
                retorno["GA176"] = new LinhaTabelaAtualInfo { CodigoLinha = 134 };
                retorno["GA142"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA142"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA143"] = new LinhaTabelaAtualInfo { CodigoLinha = 173 };
                retorno["GA126"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GA162"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA162"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GR405"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR405"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR405"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                // GA144 ends at 134, not the 126 on the line before.
                retorno["GA144"] = new LinhaTabelaAtualInfo { CodigoLinha = 126 };
                retorno["GA144"] = new LinhaTabelaAtualInfo { CodigoLinha = 134 };
                retorno["GA141"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA181"] = new LinhaTabelaAtualInfo { CodigoLinha = 126 };
                retorno["GA137"] = new LinhaTabelaAtualInfo { CodigoLinha = 114 };
                retorno["GR403"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GA155"] = new LinhaTabelaAtualInfo { CodigoLinha = 136 };
                retorno["GA155"] = new LinhaTabelaAtualInfo { CodigoLinha = 136 };
                // This GA129 value of 87 does not last: GA129 is assigned again, to 114, much
                // further down the list, and that later write replaces it. Before editing a line,
                // search the whole list for its key to find which assignment takes effect.
                retorno["GA129"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA173"] = new LinhaTabelaAtualInfo { CodigoLinha = 114 };
                // GA123 is set to 141 and then 103, so it ends at 103.
                retorno["GA123"] = new LinhaTabelaAtualInfo { CodigoLinha = 141 };
                retorno["GA123"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA140"] = new LinhaTabelaAtualInfo { CodigoLinha = 136 };
                retorno["GA140"] = new LinhaTabelaAtualInfo { CodigoLinha = 136 };
                retorno["GA172"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GE717"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GE717"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                retorno["GC017"] = new LinhaTabelaAtualInfo { CodigoLinha = 164 };
                retorno["GA177"] = new LinhaTabelaAtualInfo { CodigoLinha = 114 };
                retorno["GA125"] = new LinhaTabelaAtualInfo { CodigoLinha = 173 };
                retorno["GA125"] = new LinhaTabelaAtualInfo { CodigoLinha = 173 };
                retorno["GD332"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GD332"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GA159"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA149"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA149"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA167"] = new LinhaTabelaAtualInfo { CodigoLinha = 173 };
                retorno["HN402"] = new LinhaTabelaAtualInfo { CodigoLinha = 172 };
                retorno["GA131"] = new LinhaTabelaAtualInfo { CodigoLinha = 97 };
                retorno["GA131"] = new LinhaTabelaAtualInfo { CodigoLinha = 97 };
                // GR409 ends at 105; the 49 on its first line, the same number several nearby
                // codes keep, is overwritten.
                retorno["GR409"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR409"] = new LinhaTabelaAtualInfo { CodigoLinha = 105 };
                retorno["GA150"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA148"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA148"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA161"] = new LinhaTabelaAtualInfo { CodigoLinha = 126 };
                retorno["GA161"] = new LinhaTabelaAtualInfo { CodigoLinha = 126 };
                retorno["GA170"] = new LinhaTabelaAtualInfo { CodigoLinha = 112 };
                retorno["GA169"] = new LinhaTabelaAtualInfo { CodigoLinha = 116 };
                retorno["GA145"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GR406"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR406"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR406"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                // Four writes to GR408: two with 152, then two with 155. Traced in order, the
                // entry holds 152 after the first two writes and 155 after the last two, so
                // lookups return 155.
                retorno["GR408"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GR408"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GR408"] = new LinhaTabelaAtualInfo { CodigoLinha = 155 };
                retorno["GR408"] = new LinhaTabelaAtualInfo { CodigoLinha = 155 };
                retorno["GA175"] = new LinhaTabelaAtualInfo { CodigoLinha = 135 };
                retorno["GA601"] = new LinhaTabelaAtualInfo { CodigoLinha = 105 };
                retorno["GA601"] = new LinhaTabelaAtualInfo { CodigoLinha = 105 };
                retorno["GR401"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GA178"] = new LinhaTabelaAtualInfo { CodigoLinha = 120 };
                retorno["GA136"] = new LinhaTabelaAtualInfo { CodigoLinha = 124 };
                retorno["GA138"] = new LinhaTabelaAtualInfo { CodigoLinha = 134 };
                retorno["GA138"] = new LinhaTabelaAtualInfo { CodigoLinha = 134 };
                retorno["GA158"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA168"] = new LinhaTabelaAtualInfo { CodigoLinha = 116 };
                // GA133 is written 152, 152, then 114; the last write wins, and the entry holds
                // 114.
                retorno["GA133"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GA133"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GA133"] = new LinhaTabelaAtualInfo { CodigoLinha = 114 };
                retorno["GA163"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA160"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GA152"] = new LinhaTabelaAtualInfo { CodigoLinha = 97 };
                retorno["GR400"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR404"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR404"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GR404"] = new LinhaTabelaAtualInfo { CodigoLinha = 49 };
                retorno["GA124"] = new LinhaTabelaAtualInfo { CodigoLinha = 124 };
                retorno["GA124"] = new LinhaTabelaAtualInfo { CodigoLinha = 124 };
                retorno["GA154"] = new LinhaTabelaAtualInfo { CodigoLinha = 97 };
                retorno["GA165"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA165"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA146"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GA166"] = new LinhaTabelaAtualInfo { CodigoLinha = 87 };
                retorno["GE721"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GC018"] = new LinhaTabelaAtualInfo { CodigoLinha = 164 };
                retorno["GE720"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GE720"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GE719"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["GE722"] = new LinhaTabelaAtualInfo { CodigoLinha = 170 };
                retorno["BR014"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GE718"] = new LinhaTabelaAtualInfo { CodigoLinha = 176 };
                // GD333 ends at 113, because the second line replaces 168.
                retorno["GD333"] = new LinhaTabelaAtualInfo { CodigoLinha = 168 };
                retorno["GD333"] = new LinhaTabelaAtualInfo { CodigoLinha = 113 };
                // These two writes replace the GA129 entry set much earlier with 87, so GA129
                // resolves to 114. Deleting both lines would bring back the 87 from the earlier
                // assignment.
                retorno["GA129"] = new LinhaTabelaAtualInfo { CodigoLinha = 114 };
                retorno["GA129"] = new LinhaTabelaAtualInfo { CodigoLinha = 114 };
                retorno["BR019"] = new LinhaTabelaAtualInfo { CodigoLinha = 102 };
                retorno["GR801"] = new LinhaTabelaAtualInfo { CodigoLinha = 156 };
                retorno["GR801"] = new LinhaTabelaAtualInfo { CodigoLinha = 156 };
                retorno["GC003"] = new LinhaTabelaAtualInfo { CodigoLinha = 165 };
                retorno["GC003"] = new LinhaTabelaAtualInfo { CodigoLinha = 165 };
                retorno["GC010"] = new LinhaTabelaAtualInfo { CodigoLinha = 163 };
                retorno["GL315"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GC007"] = new LinhaTabelaAtualInfo { CodigoLinha = 163 };
                retorno["GR124"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GL306"] = new LinhaTabelaAtualInfo { CodigoLinha = 111 };
                retorno["GR122"] = new LinhaTabelaAtualInfo { CodigoLinha = 142 };
                retorno["GR122"] = new LinhaTabelaAtualInfo { CodigoLinha = 142 };
                retorno["GL081"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL309"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL309"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL309"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL317"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                retorno["GC008"] = new LinhaTabelaAtualInfo { CodigoLinha = 161 };
                retorno["GL326"] = new LinhaTabelaAtualInfo { CodigoLinha = 156 };
                // Many different codes share one CodigoLinha; for example GN602, GN603, GN607 and
                // GN608 all get 157. The mapping is therefore many-to-one, and going from a
                // CodigoLinha back to a code does not yield a single answer.
                retorno["GN603"] = new LinhaTabelaAtualInfo { CodigoLinha = 157 };
                retorno["GN602"] = new LinhaTabelaAtualInfo { CodigoLinha = 157 };
                retorno["GL323"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL300"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL300"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GC005"] = new LinhaTabelaAtualInfo { CodigoLinha = 162 };
                retorno["GN607"] = new LinhaTabelaAtualInfo { CodigoLinha = 157 };
                retorno["GC001"] = new LinhaTabelaAtualInfo { CodigoLinha = 161 };
                retorno["GC001"] = new LinhaTabelaAtualInfo { CodigoLinha = 161 };
                retorno["GB606"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                // GR125 ends at 154, while GR126 further down has the same two numbers in the
                // opposite order and ends at 137.
                retorno["GR125"] = new LinhaTabelaAtualInfo { CodigoLinha = 137 };
                retorno["GR125"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GC013"] = new LinhaTabelaAtualInfo { CodigoLinha = 165 };
                retorno["GL078"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL078"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL301"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL301"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL325"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                retorno["GL305"] = new LinhaTabelaAtualInfo { CodigoLinha = 156 };
                retorno["GN605"] = new LinhaTabelaAtualInfo { CodigoLinha = 150 };
                // GL304 is set to 153 and then 127, so it ends at 127.
                retorno["GL304"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                retorno["GL304"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL318"] = new LinhaTabelaAtualInfo { CodigoLinha = 156 };
                retorno["GN606"] = new LinhaTabelaAtualInfo { CodigoLinha = 171 };
                retorno["GC009"] = new LinhaTabelaAtualInfo { CodigoLinha = 163 };
                retorno["GR121"] = new LinhaTabelaAtualInfo { CodigoLinha = 142 };
                retorno["GR121"] = new LinhaTabelaAtualInfo { CodigoLinha = 142 };
                retorno["GL313"] = new LinhaTabelaAtualInfo { CodigoLinha = 111 };
                retorno["GA003"] = new LinhaTabelaAtualInfo { CodigoLinha = 126 };
                retorno["GR123"] = new LinhaTabelaAtualInfo { CodigoLinha = 142 };
                retorno["GR123"] = new LinhaTabelaAtualInfo { CodigoLinha = 142 };
                retorno["GL316"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                retorno["GL072"] = new LinhaTabelaAtualInfo { CodigoLinha = 138 };
                retorno["GL072"] = new LinhaTabelaAtualInfo { CodigoLinha = 138 };
                retorno["GB601"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GB604"] = new LinhaTabelaAtualInfo { CodigoLinha = 148 };
                retorno["GB604"] = new LinhaTabelaAtualInfo { CodigoLinha = 148 };
                retorno["GC295"] = new LinhaTabelaAtualInfo { CodigoLinha = 162 };
                retorno["GL079"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GC011"] = new LinhaTabelaAtualInfo { CodigoLinha = 163 };
                retorno["GL071"] = new LinhaTabelaAtualInfo { CodigoLinha = 138 };
                retorno["GL071"] = new LinhaTabelaAtualInfo { CodigoLinha = 138 };
                retorno["GL310"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL320"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL311"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL311"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GN608"] = new LinhaTabelaAtualInfo { CodigoLinha = 157 };
                retorno["GB605"] = new LinhaTabelaAtualInfo { CodigoLinha = 148 };
                retorno["GL314"] = new LinhaTabelaAtualInfo { CodigoLinha = 156 };
                retorno["GL314"] = new LinhaTabelaAtualInfo { CodigoLinha = 156 };
                retorno["GR120"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                retorno["GR120"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                retorno["GL312"] = new LinhaTabelaAtualInfo { CodigoLinha = 169 };
                // GR126 is written 154 and then 137, so 137 is kept.
                retorno["GR126"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GR126"] = new LinhaTabelaAtualInfo { CodigoLinha = 137 };
                retorno["GB603"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GB603"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GR800"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                retorno["GN601"] = new LinhaTabelaAtualInfo { CodigoLinha = 171 };
                retorno["GC004"] = new LinhaTabelaAtualInfo { CodigoLinha = 162 };
                retorno["GL303"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL080"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL073"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL073"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                // GA002 ends at 103, the value on its second line.
                retorno["GA002"] = new LinhaTabelaAtualInfo { CodigoLinha = 152 };
                retorno["GA002"] = new LinhaTabelaAtualInfo { CodigoLinha = 103 };
                retorno["GA001"] = new LinhaTabelaAtualInfo { CodigoLinha = 136 };
                retorno["GB607"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                retorno["GB607"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                retorno["GL308"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL308"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL075"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GR119"] = new LinhaTabelaAtualInfo { CodigoLinha = 148 };
                retorno["GR119"] = new LinhaTabelaAtualInfo { CodigoLinha = 148 };
                // GC002 ends at 165, replacing the 161 written just before.
                retorno["GC002"] = new LinhaTabelaAtualInfo { CodigoLinha = 161 };
                retorno["GC002"] = new LinhaTabelaAtualInfo { CodigoLinha = 165 };
                retorno["GC015"] = new LinhaTabelaAtualInfo { CodigoLinha = 165 };
                retorno["GC012"] = new LinhaTabelaAtualInfo { CodigoLinha = 165 };
                retorno["GN600"] = new LinhaTabelaAtualInfo { CodigoLinha = 171 };
                retorno["GL324"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL324"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GL307"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL307"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GB608"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                retorno["GL074"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL074"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GC016"] = new LinhaTabelaAtualInfo { CodigoLinha = 164 };
                retorno["GN604"] = new LinhaTabelaAtualInfo { CodigoLinha = 150 };
                retorno["GC294"] = new LinhaTabelaAtualInfo { CodigoLinha = 162 };
                retorno["GL321"] = new LinhaTabelaAtualInfo { CodigoLinha = 169 };
                retorno["GL076"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };
                retorno["GC014"] = new LinhaTabelaAtualInfo { CodigoLinha = 165 };
                retorno["GB600"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GB600"] = new LinhaTabelaAtualInfo { CodigoLinha = 154 };
                retorno["GL319"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                retorno["GL319"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                retorno["GL322"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL322"] = new LinhaTabelaAtualInfo { CodigoLinha = 175 };
                retorno["GL302"] = new LinhaTabelaAtualInfo { CodigoLinha = 153 };
                // Three identical writes leave a single GC006 entry holding 164.
                retorno["GC006"] = new LinhaTabelaAtualInfo { CodigoLinha = 164 };
                retorno["GC006"] = new LinhaTabelaAtualInfo { CodigoLinha = 164 };
                retorno["GC006"] = new LinhaTabelaAtualInfo { CodigoLinha = 164 };
                retorno["GB602"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                retorno["GB602"] = new LinhaTabelaAtualInfo { CodigoLinha = 95 };
                retorno["GL077"] = new LinhaTabelaAtualInfo { CodigoLinha = 127 };

                // Returns the newly built dictionary. Nothing else keeps a reference to it, so
                // adding, removing or changing entries through it affects only this caller's
                // instance, and the next read of DicionarioMock starts again from the full list
                // with new LinhaTabelaAtualInfo objects.
                return retorno;
            }
        }
    }
}
