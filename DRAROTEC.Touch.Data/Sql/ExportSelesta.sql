-- Esportazione Selesta: le timbrature delle righe ricevute, in ordine di tempo, una riga di 34 cifre
-- ciascuna come le scrive DataUtility.RegistraTimbraturaExport: terminale (2), operaio (8), data e
-- ora yyyyMMddHHmm (12), "00", causale (2), lavorazione (6), mansione (2).
-- Ogni riga dà la timbratura d'inizio a bad_inizio: inizio lavoro (20) con lavorazione e mansione,
-- o per una riga d'entrata la sua causale (01) senza lavorazione. Una riga di lavoro chiusa dà
-- anche la timbratura di chiusura a bad_fine con bad_causale, senza mansione e con la lavorazione
-- solo per fine lavoro (21) e lavorazioni terminate (24).
SET NOCOUNT ON
SELECT CONCAT(FORMAT(bad_terminale, 'D2'), FORMAT(ope_cod, 'D8'), FORMAT(timbratura, 'yyyyMMddHHmm'), '00', FORMAT(causale, 'D2'),
		FORMAT(lavorazione, 'D6'), FORMAT(mansione, 'D2'))
	FROM (SELECT bad_terminale, ope_cod, bad_inizio AS timbratura,
				CASE WHEN bad_causale = 1 THEN bad_causale ELSE 20 END AS causale,
				CASE WHEN bad_causale = 1 THEN 0 ELSE ISNULL(doc_numero, 0) END AS lavorazione,
				CASE WHEN bad_causale = 1 THEN 0 ELSE att_ope_badge_att_cod END AS mansione
			FROM ore_badge
			WHERE bad_stato = 0 AND bad_inizio IS NOT NULL
		UNION ALL
		SELECT bad_terminale, ope_cod, bad_fine, bad_causale,
				CASE WHEN bad_causale IN (21, 24) THEN ISNULL(doc_numero, 0) ELSE 0 END, 0
			FROM ore_badge
			WHERE bad_stato = 0 AND bad_inizio IS NOT NULL AND bad_fine IS NOT NULL AND bad_causale <> 1) AS timbrature
	ORDER BY timbratura
