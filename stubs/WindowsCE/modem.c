/*
 * Stand-in for a GSM modem on a COM port, for NiceTrack's GSMLib through SerialLib. It opens a
 * pseudo-terminal, links it as PORT (for example COM3) in the current folder, and answers the
 * AT commands that GSMLib sends with the signal, LAC, CI and operator given here, each reply
 * followed by OK. Each command prints one line to stderr. It runs until it is stopped.
 *
 *   modem PORT SIGNAL LAC CI OPERATOR      e.g. modem COM3 15 1A2B 3C4D 26201
 */
#define _XOPEN_SOURCE 600
#define _DEFAULT_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <fcntl.h>
#include <unistd.h>
#include <signal.h>
#include <termios.h>

static const char *port;

static void unlink_port(int sig)
{
	unlink(port);
	_exit(0);
}

static void answer(int fd, const char *command, char **argv)
{
	char reply[256];

	if (strcmp(command, "AT+CSQ") == 0)
		snprintf(reply, sizeof reply, "+CSQ: %s,99\r\nOK\r\n", argv[2]);
	else if (strcmp(command, "AT+CREG=2") == 0 || strcmp(command, "AT") == 0)
		snprintf(reply, sizeof reply, "OK\r\n");
	else if (strcmp(command, "AT+CREG?") == 0)
		snprintf(reply, sizeof reply, "+CREG: 2,1,\"%s\",\"%s\"\r\nOK\r\n", argv[3], argv[4]);
	else if (strcmp(command, "AT+COPS?") == 0)
		snprintf(reply, sizeof reply, "+COPS: 0,2,\"%s\"\r\nOK\r\n", argv[5]);
	else if (strcmp(command, "AT+COPN") == 0)
		snprintf(reply, sizeof reply, "+COPN: \"%s\",\"Operator %s\"\r\nOK\r\n", argv[5], argv[5]);
	else if (strcmp(command, "AT+CGMI") == 0)
		snprintf(reply, sizeof reply, "Modem stand-in\r\nOK\r\n");
	else if (strcmp(command, "AT+CGMM") == 0)
		snprintf(reply, sizeof reply, "GSM 900/1800\r\nOK\r\n");
	else if (strcmp(command, "AT+CGMR") == 0)
		snprintf(reply, sizeof reply, "1.0\r\nOK\r\n");
	else if (strcmp(command, "AT+CGSN") == 0)
		snprintf(reply, sizeof reply, "350000000000001\r\nOK\r\n");
	else if (strcmp(command, "AT+CIMI") == 0)
		snprintf(reply, sizeof reply, "%s0000000001\r\nOK\r\n", argv[5]);
	else if (strcmp(command, "AT+CCID") == 0)
		snprintf(reply, sizeof reply, "+CCID: 8900000000000000001\r\nOK\r\n");
	else if (strcmp(command, "AT+CCED") == 0)
		snprintf(reply, sizeof reply, "+CCED: %.3s,%s,%s,%s\r\nOK\r\n", argv[5], argv[5] + 3, argv[3], argv[4]);
	else
		snprintf(reply, sizeof reply, "ERROR\r\n");
	fprintf(stderr, "modem: %s\n", command);
	if (write(fd, reply, strlen(reply)) < 0)
		perror("modem: write");
}

int main(int argc, char **argv)
{
	char line[256], c;
	size_t len = 0;
	struct termios tio;
	int master, slave;

	if (argc != 6 || strlen(argv[5]) < 4)
	{
		fprintf(stderr, "usage: modem PORT SIGNAL LAC CI OPERATOR\n");
		return 2;
	}
	port = argv[1];
	master = posix_openpt(O_RDWR | O_NOCTTY);
	if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
	{
		perror("modem: pseudo-terminal");
		return 1;
	}
	/* The stand-in keeps the terminal open, so that it stays up between the program's calls. */
	slave = open(ptsname(master), O_RDWR | O_NOCTTY);
	if (slave < 0 || tcgetattr(slave, &tio) != 0)
	{
		perror("modem: terminal");
		return 1;
	}
	cfmakeraw(&tio);
	tcsetattr(slave, TCSANOW, &tio);
	unlink(port);
	if (symlink(ptsname(master), port) != 0)
	{
		perror("modem: link");
		return 1;
	}
	signal(SIGTERM, unlink_port);
	signal(SIGINT, unlink_port);
	fprintf(stderr, "modem: %s is %s\n", port, ptsname(master));

	while (read(master, &c, 1) == 1)
	{
		if (c == '\r' || c == '\n')
		{
			line[len] = '\0';
			if (len > 0)
				answer(master, line, argv);
			len = 0;
		}
		else if (len < sizeof line - 1)
			line[len++] = c;
	}
	unlink(port);
	return 0;
}
