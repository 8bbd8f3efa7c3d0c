-- Esportazione Selesta: una riga di 34 cifre per timbratura ricevuta, con terminale (2),
-- operaio (8), data e ora yyyyMMddHHmm (12), "00", causale (2), lavorazione (6), mansione (2).
-- Come in DataUtility.RegistraTimbraturaExport, la lavorazione c'è solo per inizio (20), fine (21)
-- e lavorazioni terminate (24), la mansione solo per l'inizio lavoro.
SET NOCOUNT ON
SELECT CONCAT(FORMAT(bad_terminale, 'D2'), FORMAT(ope_cod, 'D8'), FORMAT(bad_inizio, 'yyyyMMddHHmm'), '00', FORMAT(bad_causale, 'D2'),
		FORMAT(CASE WHEN bad_causale IN (20, 21, 24) THEN ISNULL(doc_numero, 0) ELSE 0 END, 'D6'),
		FORMAT(CASE WHEN bad_causale = 20 THEN att_ope_badge_att_cod ELSE 0 END, 'D2'))
	FROM ore_badge
	WHERE bad_stato = 0 AND bad_inizio IS NOT NULL
	ORDER BY bad_inizio
