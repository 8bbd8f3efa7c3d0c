SELECT operai.*, att_ope_descr, DATALENGTH(ope_foto_data) AS ope_foto_data_size
	FROM operai LEFT JOIN attivita_operai
		ON operai.att_ope_key = attivita_operai.att_ope_key
	WHERE ope_fl_cancellato = 0
	ORDER BY ope_nome
