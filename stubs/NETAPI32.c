/*
 * Stand-in for the Netbios entry of Windows NETAPI32.DLL, which Misc/NetworkHelper.cs calls for
 * the adapters' MAC addresses. The build compiles it with gcc into libNETAPI32.DLL.so beside the
 * outputs. It answers the three commands the caller sends from this machine's network interfaces
 * (getifaddrs): NCBENUM lists one LAN adapter number per interface that has a 6-byte hardware
 * address (loopback left out), NCBRESET accepts a listed number, NCBASTAT fills the adapter
 * status with that interface's address.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <netpacket/packet.h>
#include <string.h>
#include <sys/socket.h>

#define NCBRESET 0x32
#define NCBASTAT 0x33
#define NCBENUM 0x37
#define NRC_GOODRET 0x00
#define NRC_BUFLEN 0x01
#define NRC_ILLCMD 0x03
#define NRC_BRIDGE 0x23
#define MAX_LANA 254

typedef struct {
	unsigned char ncb_command, ncb_retcode, ncb_lsn, ncb_num;
	unsigned char *ncb_buffer;
	unsigned short ncb_length;
	unsigned char ncb_callname[16], ncb_name[16];
	unsigned char ncb_rto, ncb_sto;
	void *ncb_post;
	unsigned char ncb_lana_num, ncb_cmd_cplt, ncb_reserve[10];
	void *ncb_event;
} NCB;

/* Fills macs with up to MAX_LANA adapter addresses; returns how many. */
static int adapters(unsigned char macs[][6])
{
	struct ifaddrs *list, *a;
	int n = 0;
	if (getifaddrs(&list))
		return 0;
	for (a = list; a && n < MAX_LANA; a = a->ifa_next) {
		struct sockaddr_ll *ll = (struct sockaddr_ll *)a->ifa_addr;
		if (!ll || ll->sll_family != AF_PACKET || (a->ifa_flags & IFF_LOOPBACK) || ll->sll_halen != 6)
			continue;
		memcpy(macs[n++], ll->sll_addr, 6);
	}
	freeifaddrs(list);
	return n;
}

int Netbios(NCB *ncb)
{
	unsigned char macs[MAX_LANA][6];
	int n = adapters(macs), i, rc = NRC_GOODRET;
	switch (ncb->ncb_command) {
	case NCBENUM:
		if (ncb->ncb_length < 1 + n) {
			rc = NRC_BUFLEN;
			break;
		}
		memset(ncb->ncb_buffer, 0, ncb->ncb_length);
		ncb->ncb_buffer[0] = (unsigned char)n;
		for (i = 0; i < n; i++)
			ncb->ncb_buffer[1 + i] = (unsigned char)i;
		break;
	case NCBRESET:
		if (ncb->ncb_lana_num >= n)
			rc = NRC_BRIDGE;
		break;
	case NCBASTAT:
		if (ncb->ncb_lana_num >= n)
			rc = NRC_BRIDGE;
		else if (ncb->ncb_length < 6)
			rc = NRC_BUFLEN;
		else {
			memset(ncb->ncb_buffer, 0, ncb->ncb_length);
			memcpy(ncb->ncb_buffer, macs[ncb->ncb_lana_num], 6);
		}
		break;
	default:
		rc = NRC_ILLCMD;
	}
	ncb->ncb_retcode = ncb->ncb_cmd_cplt = (unsigned char)rc;
	return rc;
}
